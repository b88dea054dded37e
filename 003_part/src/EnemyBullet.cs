using UnityEngine;

/// <summary>
/// Bullet fired by an enemy; Init sets the direction it flies.
/// </summary>
public class EnemyBullet : MonoBehaviour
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
        PlayerController player = other.GetComponent<PlayerController>();
        if (player != null)
        {
            player.Die();
            Destroy(gameObject);
        }
    }
}
