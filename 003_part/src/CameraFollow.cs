using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;

    [Header("Follow")]
    public float smooth;
    public float xOffset;

    [Header("Limits")]
    public float minX;
    public float maxX;
}
