using UnityEngine;

/// <summary>
/// Bullet fired by the player; Init sets the direction it flies.
/// </summary>
public class PlayerBullet : MonoBehaviour
{
    public float speed;
    public float lifeTime;
    private Vector2 direction;
    public void Init(Vector2 dir){ direction = dir; }

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void Update()
    {
        transform.position += (Vector3)(direction * speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        EnemyHealth enemy = other.GetComponent<EnemyHealth>();
        if (enemy != null)
        {
            enemy.Die();
            Destroy(gameObject);
        }
    }
}
