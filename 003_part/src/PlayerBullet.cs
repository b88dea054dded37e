using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    /// <summary>
    /// Bullet fired by the player; Init currently ignores the direction passed.
    /// </summary>
    public float speed;
    public float lifeTime;
    public void Init(Vector2 d){}
}
