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
}
