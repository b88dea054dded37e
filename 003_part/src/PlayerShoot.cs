using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    /// <summary>
    /// Prefab spawned at shootPoint, with shots limited by shootCooldown.
    /// </summary>
    public GameObject bulletPrefab;
    public Transform shootPoint;
    public float shootCooldown;
}
