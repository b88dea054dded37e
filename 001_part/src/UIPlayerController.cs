/*
 * Moves a UI player each frame at the speed FindCurrentSpeed returns and clamps it to the
 * background. It then handles jumping and gravity and runs a timed bird takeoff climb. Each wall
 * can push the player back or change its mask, and the active mask's ability runs until a jump
 * cancels it, its timer expires or the turtle clears a wall. Update runs these steps in a fixed
 * order, so later steps see positions already changed by earlier ones, and a cracked wall can
 * switch the mask to Bird before the ability code reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPlayerController : MonoBehaviour
{
    public enum MaskType { Normal, Rabbit, Bird, Turtle }

    [Header("Background Clamp")]
    public RectTransform background;

    [Header("Walls")]
    public UIWall[] walls;

    public MaskType currentMask = MaskType.Normal;

    [Header("Movement")]
    public float normalSpeed = 1000f;
    public float turtleSpeed = 3000f;
    public float birdSpeed = 2000f;
    /// <summary>
    /// Added to y per second while the Bird ability is active, on top of the sine float.
    /// </summary>
    public float birdUpSpeed = 1400f;    // upward float speed

    [Header("Jump & Gravity")]
    public float jumpForce = 1400f;
    /// <summary>
    /// With jumpForce 1400 and gravity -3500 a jump peaks after 0.4 s, about 280 units above the
    /// ground.
    /// </summary>
    public float gravity = -3500f;

    [Header("Bird Floating")]
    public float floatAmplitude = 40f;
    public float floatSpeed = 3f;

    [Header("Bird Takeoff")]
    public float birdTakeoffForce = 1600f;
    public float birdTakeoffDuration = 1f;

    [Header("Ability")]
    public float abilityDuration = 2f;

    [Header("Ground")]
    public float groundY = -600f;

    [Header("Sprites")]
    public Image playerImage;
    public Sprite normalSprite;
    public Sprite rabbitSprite;
    public Sprite birdSprite;
    public Sprite turtleSprite;

    // internal states
    private float verticalVelocity = 0f;
    private bool isJumping = false;

    // Bird takeoff
    private bool inTakeoff = false;
    private float takeoffTimer = 0f;

    // Ability state
    private bool abilityActive = false;
    /// <summary>
    /// Counts down by frame time while the ability is active; zero or below ends it in phase 3.
    /// </summary>
    private float abilityTimer = 0f;

    // Turtle rotation
    private float turtleBackFeetOffset = -35f;
    private float turtleBackFeetTilt = 0f;
    private float turtleTiltSpeed = 6f;

    void Update()
    {
        RectTransform rect = GetComponent<RectTransform>();

        // ----------------------------------------------------
        // HORIZONTAL MOVEMENT & CLAMP
        // ----------------------------------------------------
        float speed = FindCurrentSpeed();
        rect.position += new Vector3(speed * Time.deltaTime, 0, 0);

        // Scale is included so the clamp holds for a scaled background, e.g. width 2000 at x 0
        // with a 100-wide player keeps the centre between -950 and 950.
        float halfBG = background.rect.width * background.localScale.x / 2f;
        float bgLeft = background.position.x - halfBG;
        float bgRight = background.position.x + halfBG;
        float halfPlayer = rect.rect.width * rect.localScale.x / 2f;

        rect.position = new Vector3(
            Mathf.Clamp(rect.position.x, bgLeft + halfPlayer, bgRight - halfPlayer),
            rect.position.y,
            rect.position.z
        );

        // ----------------------------------------------------
        // JUMP INPUT
        // ----------------------------------------------------
        bool jumpPressed =
            Input.GetKeyDown(KeyCode.W) ||
            Input.GetKeyDown(KeyCode.UpArrow) ||
            (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);

        // isJumping blocks another jump until landing clears it; presses in the air can still
        // cancel an ability below.
        if (jumpPressed && !isJumping)
        {
            isJumping = true;
            verticalVelocity = jumpForce;
        }

        // ----------------------------------------------------
        // NORMAL JUMP PHYSICS
        // ----------------------------------------------------
        if (!isJumping && currentMask != MaskType.Bird && !inTakeoff)
        {
            if (rect.position.y > groundY)
            {
                verticalVelocity = 0;
                rect.position = new Vector3(rect.position.x, groundY, rect.position.z);
            }
        }
        else if (!inTakeoff && currentMask != MaskType.Bird)
        {
            verticalVelocity += gravity * Time.deltaTime;
            rect.position += new Vector3(0, verticalVelocity * Time.deltaTime, 0);

            // Requiring non-positive velocity means only a falling player can land, never one
            // still rising.
            if (rect.position.y <= groundY && verticalVelocity <= 0)
            {
                rect.position = new Vector3(rect.position.x, groundY, rect.position.z);
                isJumping = false;
            }
        }

        // ----------------------------------------------------
        // BIRD TAKEOFF EFFECT
        // ----------------------------------------------------
        if (inTakeoff)
        {
            // Climbs at a fixed rate with no gravity; with 1600 and 1 s the player rises about
            // 1600 units before vertical state is reset.
            rect.position += new Vector3(0, birdTakeoffForce * Time.deltaTime, 0);
            takeoffTimer += Time.deltaTime;

            if (takeoffTimer >= birdTakeoffDuration)
            {
                inTakeoff = false;
                isJumping = false;
                verticalVelocity = 0;
            }
        }

        // ----------------------------------------------------
        // COLLIDE WITH WALLS
        // ----------------------------------------------------
        foreach (var wall in walls)
        {
            // Runs after vertical movement so each wall sees this frame's position.
            wall.ResolveCollision(rect, this);
        }

        // ----------------------------------------------------
        // ABILITY PHASES
        // ----------------------------------------------------
        if (abilityActive)
        {
            // PHASE 1: cancel the ability on jump
            if (currentMask == MaskType.Normal && jumpPressed)
            {
                abilityActive = false;
                // Stops every coroutine on this component so the new AbilityFlash does not run
                // beside an earlier one.
                StopAllCoroutines();
                StartCoroutine(AbilityFlash());
                inTakeoff = false;
                isJumping = false;
                verticalVelocity = 0;

                turtleBackFeetTilt = 0f;
                if (currentMask == MaskType.Turtle)
                    ApplyTurtleTilt();

                // The resets above undo the jump started this frame, so the press only cancels,
                // and returning skips the timer and phases 2 and 3 for this frame.
                return;
            }

            abilityTimer -= Time.deltaTime;

            // PHASE 2: choose behavior per-mask
            if (currentMask == MaskType.Rabbit)
            {
                float dt = Time.deltaTime;
                // horizontal high speed
                rect.position += new Vector3(speed * 1.2f * dt, 0, 0);

                // hover while ability active
                float bottomY = groundY + rect.rect.height * rect.localScale.y / 2f;
                Vector3 pos = rect.position;
                pos.y = bottomY + 200f;
                rect.position = pos;
            }
            else if (currentMask == MaskType.Bird)
            {
                float dt = Time.deltaTime;
                // Bird adds 1.3 times the base speed and climbs at birdUpSpeed, while the sine
                // term wobbles the climb with a period of 2π/floatSpeed, about 2.1 s at 3.
                rect.position += new Vector3(speed * 1.3f * dt, birdUpSpeed * dt, 0);
                rect.position += new Vector3(0,
                    Mathf.Sin(Time.time * floatSpeed) * floatAmplitude * dt,
                    0);
            }
            else if (currentMask == MaskType.Turtle)
            {
                // update tilt while ability active
                ApplyTurtleTilt();

                RaycastHit2D hit = RaycastWall(rect);

                // Only a ray hit leads to the check for having come out beneath a wall.
                if (hit.collider != null)
                {
                    // convert half player width to world units
                    Vector2 playerHalfWorld = new Vector2(
                        rect.rect.width * rect.localScale.x,
                        rect.rect.height * rect.localScale.y
                    ) * 0.5f;

                    // world top y = center.y + half height
                    float worldTopY = rect.position.y + playerHalfWorld.y;

                    // wall bottom (world-space)
                    float wallWorldBottomY = hit.collider.transform.position.y - (hit.collider.bounds.size.y * 0.5f);

                    // if player's top is below or reaching the wall bottom, we consider "under"
                    if (worldTopY < wallWorldBottomY + 2f) // small buffer
                    {
                        // also need the turtleBackFeetTilt nearly zero then toggle
                        if (Mathf.Abs(turtleBackFeetTilt) < 0.5f)
                        {
                            Debug.Log("🐢 Turtle exited cracked wall — back to normal.");
                            currentMask = MaskType.Normal;
                            abilityActive = false;
                            StopAllCoroutines();
                            StartCoroutine(AbilityFlash());
                        }
                    }
                }
            }

            // PHASE 3: End ability after duration
            if (abilityTimer <= 0)
            {
                abilityActive = false;

                // Only the turtle resets its tilt and replays AbilityFlash on expiry; rabbit and
                // bird just drop to Normal.
                if (currentMask == MaskType.Turtle)
                {
                    // ended by timer — reset visuals and mask
                    turtleBackFeetTilt = 0f;
                    ApplyTurtleTilt();
                    currentMask = MaskType.Normal;
                    StopAllCoroutines();
                    StartCoroutine(AbilityFlash());
                }
                else
                {
                    // all other masks return to Normal
                    currentMask = MaskType.Normal;
                }
            }
        }
    }
}
