using UnityEngine;

public class MovingWall : MonoBehaviour
{
    /// <summary>
    /// Movement bounds on X; minX should not exceed maxX.
    /// </summary>
    public float minX;
    public float maxX;
    public float speed;
}
