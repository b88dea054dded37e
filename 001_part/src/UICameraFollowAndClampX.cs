/*
 * Eases the camera's x toward the player after movement has run each frame, keeps that x inside
 * the background's left and right edges, and pins y and z to fixed values.
 */
using UnityEngine;

public class UICameraFollowAndClampX : MonoBehaviour
{
    [Header("References")]
    public RectTransform player;
    public RectTransform background;

    [Header("Settings")]
    public float smoothSpeed = 6f;
    public float fixedY = 0f;
    public float fixedZ = -10f;

    void LateUpdate()
    {
        float targetX = player.position.x;
        // With smoothSpeed 6 at 60 fps the factor is 0.1, so the camera closes a tenth of the
        // remaining gap each frame.
        float smoothedX = Mathf.Lerp(transform.position.x, targetX, smoothSpeed * Time.deltaTime);

        // --- CLAMP CAMERA to background bounds ---
        float bgLeft = background.position.x - background.rect.width / 2f;
        float bgRight = background.position.x + background.rect.width / 2f;

        smoothedX = Mathf.Clamp(smoothedX, bgLeft, bgRight);

        transform.position = new Vector3(smoothedX, fixedY, fixedZ);
    }
}
