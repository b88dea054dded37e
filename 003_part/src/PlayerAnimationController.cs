/*
 * Each frame copies the PlayerController on the same object into visuals: the sprite follows the
 * current mask, flipX the last walking direction, and the Animator gets Speed and Grounded.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    [Header("References")]
    public SpriteRenderer spriteRenderer;
    public Animator animator;

    [Header("Sprites")]
    public Sprite normalSprite;
    public Sprite rabbitSprite;
    public Sprite birdSprite;
    public Sprite turtleSprite;

    private PlayerController player;

    void Start()
    {
        // Update reads this component every frame, so it must be on the same GameObject.
        player = GetComponent<PlayerController>();
    }

    void Update()
    {
        switch (player.currentMask)
        {
            case PlayerController.MaskType.Rabbit: spriteRenderer.sprite = rabbitSprite; break;
            case PlayerController.MaskType.Bird: spriteRenderer.sprite = birdSprite; break;
            case PlayerController.MaskType.Turtle: spriteRenderer.sprite = turtleSprite; break;
            default: spriteRenderer.sprite = normalSprite; break;
        }

        // Keeps facing the way the player last walked.
        if (player.HorizontalInput != 0f)
            spriteRenderer.flipX = player.HorizontalInput < 0f;

        // Speed is only 0 or 1 here, since HorizontalInput is -1, 0 or 1.
        animator.SetFloat("Speed", Mathf.Abs(player.HorizontalInput));
        animator.SetBool("Grounded", player.IsGrounded);
    }
}
