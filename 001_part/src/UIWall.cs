/*
 * Tests the player's horizontal span against a wall whose width depends on whether it is cracked;
 * a solid wall pushes the player back to its left side, while a cracked one lets it pass and sets
 * its mask to Bird.
 */
using UnityEngine;

public class UIWall : MonoBehaviour
{
    public bool isCracked;

    public void ResolveCollision(RectTransform playerRect, UIPlayerController player)
    {
        // Wall size depends on whether it's cracked
        Vector2 size = isCracked
            ? new Vector2(600, 2000)
            : new Vector2(300, 1200);

        // With no camera, this returns the world position's x and y, which are compared with the
        // player's world x.
        Vector2 wallPos = RectTransformUtility.WorldToScreenPoint(null, transform.position);

        float halfWall = size.x / 2f;
        float halfPlayer = playerRect.rect.width / 2f;

        float wallLeft = wallPos.x - halfWall;
        float wallRight = wallPos.x + halfWall;

        float playerRight = playerRect.position.x + halfPlayer;
        float playerLeft = playerRect.position.x - halfPlayer;

        if (playerRight > wallLeft && playerLeft < wallRight)
        {
            // Normal wall BLOCKS
            if (!isCracked)
            {
                // Example: a 300-wide wall at x 500 has its left edge at 350, so a 100-wide player
                // is placed at 299, one unit clear.
                playerRect.position = new Vector3(
                    wallLeft - halfPlayer - 1f,
                    playerRect.position.y,
                    playerRect.position.z
                );
            }
            else
            {
                // Cracked wall DOESN'T block
                // Just keep moving through it and switch to the bird
                player.currentMask = UIPlayerController.MaskType.Bird;
            }
        }
    }
}
