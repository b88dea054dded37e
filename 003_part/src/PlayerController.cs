using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Ground Check")]
    public Transform groundCheck;
    public float groundRadius;
    public LayerMask groundLayer;

    /// <summary>
    /// Normal is the first member, so currentMask defaults to Normal.
    /// </summary>
    public enum MaskType
    {
        Normal,
        Rabbit,
        Bird,
        Turtle
    }

    public MaskType currentMask;

    [Header("Movement")]
    public float moveSpeed;
    public float turtleSpeed;
    public float jumpForce;

    [Header("Bird Floating")]
    public float birdFloatAmplitude;
    public float birdFloatSpeed;

    /// <summary>
    /// HorizontalInput always returns 0 and IsGrounded always returns false for now.
    /// </summary>
    public float HorizontalInput
    {
        get { return 0f; }
    }

    public bool IsGrounded
    {
        get { return false; }
    }

    [Header("Ability Active Time")]
    public float abilityDuration;

    [Header("Ability Cooldowns")]
    public float rabbitCooldown;
    public float birdCooldown;
    public float turtleCooldown;

    /// <summary>
    /// Always returns false, so no mask can kill enemies through this check yet.
    /// </summary>
    public bool CanKillEnemy(){ return false; }
    public void Die(){}
}
