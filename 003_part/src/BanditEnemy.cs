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
}
