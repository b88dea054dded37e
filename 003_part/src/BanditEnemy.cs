/*
 * Runs a patrolling enemy that looks only the way it faces: each frame a ray against the player
 * and wall layers decides if the player is seen. Unseen, it walks between minX and maxX; seen, it
 * stands still and fires EnemyBullets the way it faces, first after a random reaction delay, then
 * every shootCooldown.
 */
using UnityEngine;

public class BanditEnemy : MonoBehaviour
{
    [Header("Patrol")]
    public float minX;
    public float maxX;
    public float moveSpeed;

    [Header("Vision")]
    public float visionRange;
    public LayerMask playerLayer;
    public LayerMask wallLayer;

    [Header("Shooting")]
    public GameObject bulletPrefab;
    public Transform shootPoint;
    public float shootCooldown;

    [Header("Reaction Delay")]
    public float minReactionTime;
    public float maxReactionTime;

    public bool SeesPlayer { get; private set; }

    private float direction = 1f;
    private float nextShotTime;

    void Update()
    {
        // A wall hides the player: it is seen only when it is the first thing the look ahead hits.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(direction, 0f), visionRange, playerLayer | wallLayer);
        // 1 << layer turns the hit object's layer into a mask bit, e.g. layer 8 gives 256, which
        // the AND tests against playerLayer.
        bool sees = hit.collider != null && (playerLayer & 1 << hit.collider.gameObject.layer) != 0;

        if (!sees)
        {
            Patrol();
        }
        else
        {
            // The reaction delay is drawn when the player first comes into view.
            if (!SeesPlayer)
                nextShotTime = Time.time + Random.Range(minReactionTime, maxReactionTime);

            if (Time.time >= nextShotTime)
            {
                nextShotTime = Time.time + shootCooldown;
                GameObject bullet = Instantiate(bulletPrefab, shootPoint.position, Quaternion.identity);
                bullet.GetComponent<EnemyBullet>().Init(new Vector2(direction, 0f));
            }
        }

        // Saved last, so that next frame the check above can tell whether sight is new.
        SeesPlayer = sees;
    }

    void Patrol()
    {
        transform.position += new Vector3(direction * moveSpeed * Time.deltaTime, 0f, 0f);

        if (transform.position.x >= maxX)
            direction = -1f;
        else if (transform.position.x <= minX)
            direction = 1f;
    }
}
