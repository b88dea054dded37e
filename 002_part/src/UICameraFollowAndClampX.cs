/*
 * Each LateUpdate eases this object toward the player's x, clamped to a range that Start computes
 * once: the background's world edges inset by half of the main camera's orthographic view width.
 * The y and z positions are held at fixed values. With no background, both bounds stay 0, so the
 * clamp pins x to 0.
 */
using UnityEngine;

public class UICameraFollowAndClampX : MonoBehaviour {
    [Header("References")]
    public RectTransform player;
    public RectTransform background;

    [Header("Settings")]
    public float smoothSpeed = 10f;
    public float fixedY;
    public float fixedZ = -10f;

    private float minX;
    private float maxX;

    void Start() {
        CalculateBounds();
    }

    void LateUpdate() {
        if (player == null) return;

        float clampedX = Mathf.Clamp(player.position.x, minX, maxX);
        Vector3 targetPos = new Vector3(clampedX, fixedY, fixedZ);

        // The Lerp factor is smoothSpeed times deltaTime, so at 10 and 60 fps each frame closes
        // about a sixth of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, targetPos, smoothSpeed * Time.deltaTime);
    }

    private void CalculateBounds() {
        if (background == null) return;

        Vector3[] corners = new Vector3[4];
        background.GetWorldCorners(corners);

        float bgLeft = corners[0].x;
        float bgRight = corners[2].x;

        float camHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;

        minX = bgLeft + camHalfWidth;
        maxX = bgRight - camHalfWidth;
    }
}
