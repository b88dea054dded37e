/*
 * Blocks the player sideways: when the world-space rectangles of the player and this wall overlap,
 * the player's world x is pushed just past the nearer wall side. If the wall is cracked and the
 * player wears the Turtle mask, the wall destroys itself instead. The controller calls this for
 * each wall every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWall : MonoBehaviour
{
    public bool isCracked;
    private RectTransform wallRect;

    void Awake()
    {
        wallRect = GetComponent<RectTransform>();
    }

    public void ResolveCollision(RectTransform playerRect, UIPlayerController player)
    {
        Rect wallR = GetWorldRect(wallRect);
        Rect playerR = GetWorldRect(playerRect);

        // Rect.Overlaps is strict, so a player pushed flush against the wall does not count as
        // overlapping on the next frame.
        if (!wallR.Overlaps(playerR))
            return;

        // Turtle + cracked wall: destroy wall, pass through
        if (isCracked && player.currentMask == UIPlayerController.MaskType.Turtle)
        {
            Destroy(gameObject);
            return;
        }

        // SIMPLE HORIZONTAL RESOLUTION
        if (playerR.center.x < wallR.center.x)
        {
            // Position sets the pivot, so the player lands flush only when its pivot is centred
            // horizontally. For example, wall xMin 100 and player width 40 give x = 80.
            playerRect.position = new Vector3(
                wallR.xMin - playerR.width * 0.5f,
                playerRect.position.y,
                playerRect.position.z
            );
        }
        else
        {
            playerRect.position = new Vector3(
                wallR.xMax + playerR.width * 0.5f,
                playerRect.position.y,
                playerRect.position.z
            );
        }
    }

    Rect GetWorldRect(RectTransform rt)
    {
        Vector3[] c = new Vector3[4];
        rt.GetWorldCorners(c);
        // The bottom-left corner plus the diagonal to the top-right corner gives the rect; the z
        // value is dropped by the conversion to Vector2.
        return new Rect(c[0], c[2] - c[0]);
    }
}
