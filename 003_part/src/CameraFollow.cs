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

    void LateUpdate()
    {
        // Only x follows; y and z stay where the camera was placed.
        float targetX = Mathf.Clamp(target.position.x + xOffset, minX, maxX);
        Vector3 pos = transform.position;
        pos.x = Mathf.Lerp(pos.x, targetX, smooth * Time.deltaTime);
        transform.position = pos;
    }
}
