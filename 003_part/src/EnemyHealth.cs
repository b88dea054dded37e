using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    /// <summary>
    /// Die has an empty body, so calling it has no effect yet.
    /// </summary>
    public void Die(){}
}
