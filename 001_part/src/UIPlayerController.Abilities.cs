using System.Collections;
using UnityEngine;

public partial class UIPlayerController
{
    // Called by the on-screen mask buttons: 0 Normal, 1 Rabbit, 2 Bird, 3 Turtle.
    public void ActivateAbility(int mask)
    {
        currentMask = (MaskType)mask;
        playerImage.sprite = new[] { normalSprite, rabbitSprite, birdSprite, turtleSprite }[mask];
        abilityActive = true;
        abilityTimer = abilityDuration;

        if (currentMask == MaskType.Bird)
        {
            inTakeoff = true;
            takeoffTimer = 0f;
        }
    }

    float FindCurrentSpeed()
    {
        switch (currentMask)
        {
            case MaskType.Turtle: return turtleSpeed;
            case MaskType.Bird: return birdSpeed;
            default: return normalSpeed;
        }
    }

    void ApplyTurtleTilt()
    {
        // Tilts back onto its feet only while the Turtle is in the air; otherwise eases back upright.
        float target = abilityActive && currentMask == MaskType.Turtle && isJumping ? turtleBackFeetOffset : 0f;
        turtleBackFeetTilt = Mathf.Lerp(turtleBackFeetTilt, target, turtleTiltSpeed * Time.deltaTime);
        transform.localEulerAngles = new Vector3(0, 0, turtleBackFeetTilt);
    }

    // Looks straight up from the player for a wall overhead.
    RaycastHit2D RaycastWall(RectTransform rect)
    {
        return Physics2D.Raycast(rect.position, Vector2.up);
    }

    IEnumerator AbilityFlash()
    {
        for (int i = 0; i < 3; i++)
        {
            playerImage.enabled = false;
            yield return new WaitForSeconds(0.1f);
            playerImage.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

        playerImage.sprite = new[] { normalSprite, rabbitSprite, birdSprite, turtleSprite }[(int)currentMask];
    }
}
