/*
 * Moves a UI player by changing its anchored position each frame, in a fixed order: ability timer,
 * mask keys, horizontal move, jump or fly, gravity, bird float, wall pushes, then the background
 * clamp. Masks change speed, jumping and sprite, and any mask other than Normal reverts after
 * abilityDuration. The Bird mask gets a short ballistic takeoff, then hovers on a sine wave around
 * birdBaseY, which the jump keys raise. Walls and the clamp run last and work in world space, so
 * they override the movement steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerController : MonoBehaviour
{
    public enum MaskType { Normal, Rabbit, Bird, Turtle }

    [Header("Movement")]
    public float normalSpeed = 600f;
    public float turtleSpeed = 150f;
    public float birdSpeed = 600f;
    public float birdUpSpeed = 450f;

    [Header("Jump & Gravity")]
    public float jumpForce = 900f;
    public float gravity = 2200f;

    [Header("Bird Floating")]
    public float floatAmplitude = 10f;
    public float floatSpeed = 4f;

    [Header("Bird Takeoff")]
    public float birdTakeoffForce = 900f;
    public float birdTakeoffDuration = 0.25f;

    [Header("Ability")]
    public float abilityDuration = 5f;
    public MaskType currentMask;

    [Header("Ground")]
    public float groundY = -300f;

    [Header("Background Clamp")]
    public RectTransform background;

    [Header("Walls")]
    public UIWall[] walls;

    [Header("Sprites")]
    public Image playerImage;
    public Sprite normalSprite;
    public Sprite rabbitSprite;
    public Sprite birdSprite;
    public Sprite turtleSprite;

    private RectTransform rect;
    private float verticalVelocity;
    private bool isGrounded;
    private bool canDoubleJump;
    private float abilityTimer;

    private float birdFloatTimer;
    private float birdBaseY;

    private bool birdTakingOff;
    private float birdTakeoffTimer;

    void Start()
    {
        rect = GetComponent<RectTransform>();
        // playerImage must be assigned, since SetMask writes its sprite.
        SetMask(MaskType.Normal);
    }

    void Update()
    {
        // Grounding runs before gravity, so a grounded player still sinks slightly each frame and
        // is snapped back on the next frame: with gravity 2200 at 60 fps, velocity becomes about
        // -36.7 and y drops about 0.61 below groundY.
        HandleAbilityTimer();
        HandleMaskInput();
        HandleHorizontalMovement();
        HandleJumpOrFly();
        HandleGravity();
        HandleBirdFloating();
        ResolveWalls();
        ClampPlayerInsideBackground();
    }

    // -------------------------
    // INPUT
    // -------------------------
    bool Left() => Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
    bool Right() => Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
    bool JumpHeld() => Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.UpArrow);
    bool JumpDown() => Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow);

    bool Key1() => Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1);
    bool Key2() => Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2);
    bool Key3() => Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3);
    bool Key5() => Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5);

    // -------------------------
    // MASK & ABILITY INPUT
    // -------------------------
    void HandleMaskInput()
    {
        // Only one key acts per frame, in the order 1, 2, 3, 5. Key 5 returns to Normal without
        // touching the timer, which is ignored while the mask is Normal.
        if (Key1())
        {
            ActivateAbility(MaskType.Rabbit);
            return;
        }

        if (Key2())
        {
            ActivateAbility(MaskType.Bird);
            return;
        }

        if (Key3())
        {
            ActivateAbility(MaskType.Turtle);
            return;
        }

        if (Key5())
        {
            SetMask(MaskType.Normal);
        }
    }

    // Special handling for Bird takeoff
    void ActivateAbility(MaskType mask)
    {
        // Pressing the same mask again restarts its timer, and for Bird it also restarts the
        // takeoff.
        SetMask(mask);
        abilityTimer = abilityDuration;

        if (mask == MaskType.Bird)
        {
            birdTakingOff = true;
            birdTakeoffTimer = birdTakeoffDuration;
            // With the defaults, the takeoff runs 0.25 s from a velocity of 900 under gravity
            // 2200. It ends still rising at 350 and about 156 units higher, and at that point the
            // velocity is zeroed.
            verticalVelocity = birdTakeoffForce;
            birdFloatTimer = 0f;
        }
    }

    void HandleAbilityTimer()
    {
        if (currentMask == MaskType.Normal)
            return;

        abilityTimer -= Time.deltaTime;
        if (abilityTimer <= 0f)
            SetMask(MaskType.Normal);
    }

    // -------------------------
    // MASK SWITCH
    // -------------------------
    void SetMask(MaskType mask)
    {
        currentMask = mask;
        // Every switch refills the double jump, so putting on Rabbit in mid-air grants one.
        canDoubleJump = true;

        switch (mask)
        {
            case MaskType.Rabbit: playerImage.sprite = rabbitSprite; break;
            case MaskType.Bird: playerImage.sprite = birdSprite; break;
            case MaskType.Turtle: playerImage.sprite = turtleSprite; break;
            default: playerImage.sprite = normalSprite; break;
        }
    }

    // -------------------------
    // MOVEMENT
    // -------------------------
    void HandleHorizontalMovement()
    {
        float dir = 0f;
        // If both directions are held, left wins.
        if (Left()) dir = -1f;
        else if (Right()) dir = 1f;

        if (dir == 0f) return;

        float speed =
            currentMask == MaskType.Turtle ? turtleSpeed :
            currentMask == MaskType.Bird ? birdSpeed :
            normalSpeed;

        rect.anchoredPosition += new Vector2(dir * speed * Time.deltaTime, 0);
    }

    void HandleJumpOrFly()
    {
        // Bird skips the grounding check, so isGrounded keeps its last value. Raising birdBaseY
        // together with the position stops the float from pulling the bird back down.
        if (currentMask == MaskType.Bird)
        {
            // Bird uses the jump keys to fly up
            if (JumpHeld())
            {
                rect.anchoredPosition += Vector2.up * birdUpSpeed * Time.deltaTime;
                birdBaseY += birdUpSpeed * Time.deltaTime;
            }
            return;
        }

        bool wasGrounded = isGrounded;

        // Grounding requires the player not to be rising, so a jump velocity set on the previous
        // frame is not cancelled at groundY.
        if (rect.anchoredPosition.y <= groundY && verticalVelocity <= 0f)
        {
            isGrounded = true;
            // The double jump is refilled only on the frame of landing.
            if (!wasGrounded)
                canDoubleJump = true;

            verticalVelocity = 0f;
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, groundY);
        }
        else
        {
            isGrounded = false;
        }

        // Uses the isGrounded value just computed this frame.
        if (JumpDown())
        {
            if (isGrounded)
            {
                verticalVelocity = jumpForce;
                isGrounded = false;
            }
            else if (currentMask == MaskType.Rabbit && canDoubleJump)
            {
                verticalVelocity = jumpForce;
                canDoubleJump = false;
            }
        }
    }

    // -------------------------
    // GRAVITY + BIRD TAKEOFF
    // -------------------------
    void HandleGravity()
    {
        if (currentMask == MaskType.Bird)
        {
            if (birdTakingOff)
            {
                // Bird takeoff: real gravity applies
                verticalVelocity -= gravity * Time.deltaTime;
                rect.anchoredPosition += Vector2.up * verticalVelocity * Time.deltaTime;

                birdTakeoffTimer -= Time.deltaTime;
                if (birdTakeoffTimer <= 0f)
                {
                    birdTakingOff = false;
                    // The hover centres on the height where the takeoff ended. Any climb made
                    // during takeoff is kept because it is already in the position.
                    birdBaseY = rect.anchoredPosition.y;
                    verticalVelocity = 0f;
                }
            }

            // After takeoff, bird never pulled down by gravity
            return;
        }

        // Normal / Rabbit / Turtle gravity
        verticalVelocity -= gravity * Time.deltaTime;
        rect.anchoredPosition += Vector2.up * verticalVelocity * Time.deltaTime;
    }

    /// <summary>
    /// The float sets y absolutely to birdBaseY plus sin(t) times floatAmplitude, a range of ±10 by
    /// default. At floatSpeed 4, one cycle lasts about 1.57 s.
    /// </summary>
    void HandleBirdFloating()
    {
        if (currentMask != MaskType.Bird)
            return;

        if (birdTakingOff)
            return;

        birdFloatTimer += Time.deltaTime * floatSpeed;
        float offset = Mathf.Sin(birdFloatTimer) * floatAmplitude;

        Vector2 pos = rect.anchoredPosition;
        pos.y = birdBaseY + offset;
        rect.anchoredPosition = pos;
    }

    void ResolveWalls()
    {
        // This passes the controller so each wall can read currentMask. A wall destroyed by a
        // Turtle compares equal to null afterwards, which the per-element check skips.
        if (walls == null) return;
        foreach (var wall in walls)
        {
            if (wall != null)
                wall.ResolveCollision(rect, this);
        }
    }

    void ClampPlayerInsideBackground()
    {
        if (background == null)
            return;

        Vector3[] bgCorners = new Vector3[4];
        Vector3[] playerCorners = new Vector3[4];
        background.GetWorldCorners(bgCorners);
        rect.GetWorldCorners(playerCorners);

        float bgLeft = bgCorners[0].x;
        float bgRight = bgCorners[2].x;

        // Half width is taken from world corners, so canvas scaling is already included in the
        // clamp.
        float halfWidth = (playerCorners[2].x - playerCorners[0].x) * 0.5f;

        Vector3 pos = rect.position;
        pos.x = Mathf.Clamp(pos.x, bgLeft + halfWidth, bgRight - halfWidth);
        rect.position = pos;
    }
}
