using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    /// <summary>
    /// Bullet fired by an enemy; Init currently ignores the direction passed.
    /// </summary>
    public float speed;
    public float lifeTime;
    public void Init(Vector2 dir){}
}
