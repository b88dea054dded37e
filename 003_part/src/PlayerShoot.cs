/*
 * Fires a PlayerBullet from shootPoint when F is pressed, at most once per shootCooldown, aimed
 * along the last horizontal direction read from the PlayerController on the same object.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform shootPoint;
    public float shootCooldown;

    private PlayerController player;
    private float facing = 1f;
    private float nextShotTime;

    void Start()
    {
        player = GetComponent<PlayerController>();
    }

    void Update()
    {
        // Shoots the way the player last walked, right at first.
        if (player.HorizontalInput != 0f)
            facing = player.HorizontalInput;

        if (Input.GetKeyDown(KeyCode.F) && Time.time >= nextShotTime)
        {
            // nextShotTime starts at 0, so the first press shoots at once.
            nextShotTime = Time.time + shootCooldown;
            GameObject bullet = Instantiate(bulletPrefab, shootPoint.position, Quaternion.identity);
            bullet.GetComponent<PlayerBullet>().Init(new Vector2(facing, 0f));
        }
    }
}
