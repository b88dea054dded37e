using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    /// <summary>
    /// Tells the LevelManager, which drops the key, and removes the enemy.
    /// </summary>
    public void Die()
    {
        LevelManager.Instance.EnemyKilled();
        Destroy(gameObject);
    }
}
