/*
 * Drives the player's Rigidbody2D from the keyboard and lets it wear one of three masks for
 * abilityDuration: Rabbit allows one jump in the air, Bird turns off gravity and bobs, Turtle
 * walks at turtleSpeed and kills enemies on contact. Update ticks the ability timer before reading
 * mask keys and moving, so an expired mask stops counting in the same frame. Each mask has its own
 * cooldown, and trigger contacts report kills, keys and the gate to LevelManager or reload the
 * scene on death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    [Header("Ground Check")]
    public Transform groundCheck;
    public float groundRadius;
    public LayerMask groundLayer;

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
    /// -1, 0 or 1 from A/D or the arrows; when both directions are held, left wins.
    /// </summary>
    public float HorizontalInput
    {
        get
        {
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) return -1f;
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) return 1f;
            return 0f;
        }
    }

    public bool IsGrounded
    {
        get { return Physics2D.OverlapCircle(groundCheck.position, groundRadius, groundLayer) != null; }
    }

    [Header("Ability Active Time")]
    public float abilityDuration;

    [Header("Ability Cooldowns")]
    public float rabbitCooldown;
    public float birdCooldown;
    public float turtleCooldown;

    private Rigidbody2D rb;
    private float gravityScale;
    private bool canDoubleJump;
    private float abilityTimer;
    private float birdFloatTimer;
    // The time from which each mask may be put on again, indexed by MaskType.
    private readonly float[] readyTime = new float[4];

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Kept so SetMask can put gravity back after the Bird mask sets it to 0.
        gravityScale = rb.gravityScale;
    }

    void Update()
    {
        HandleAbilityTimer();
        HandleMaskInput();

        float speed = currentMask == MaskType.Turtle ? turtleSpeed : moveSpeed;
        // Horizontal velocity is set outright each frame while the vertical one is kept, so
        // releasing the keys stops the player at once.
        rb.velocity = new Vector2(HorizontalInput * speed, rb.velocity.y);

        bool grounded = IsGrounded;
        if (grounded)
            canDoubleJump = true;

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (grounded)
            {
                // Setting rather than adding velocity gives the same jump height whether the
                // player was rising or falling.
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            }
            else if (currentMask == MaskType.Rabbit && canDoubleJump)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
                canDoubleJump = false;
            }
        }

        if (currentMask == MaskType.Bird)
        {
            // Vertical speed of a sine, so the height swings by birdFloatAmplitude around where the
            // mask went on.
            birdFloatTimer += Time.deltaTime * birdFloatSpeed;
            // This overwrites any jump velocity set above in the same frame. With amplitude 0.5
            // and speed 2, the player starts rising at 1 and after about 1.57 s is sinking at 1.
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Cos(birdFloatTimer) * birdFloatAmplitude * birdFloatSpeed);
        }
    }

    void HandleMaskInput()
    {
        // The else chain lets only one mask go on per frame, key 1 first.
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
            PutOnMask(MaskType.Rabbit, rabbitCooldown);
        else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
            PutOnMask(MaskType.Bird, birdCooldown);
        else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
            PutOnMask(MaskType.Turtle, turtleCooldown);
    }

    void PutOnMask(MaskType mask, float cooldown)
    {
        // The cooldown counts from putting the mask on.
        if (Time.time < readyTime[(int)mask])
            return;

        readyTime[(int)mask] = Time.time + cooldown;
        // Putting on a mask replaces any worn one and restarts the full duration.
        abilityTimer = abilityDuration;
        SetMask(mask);
    }

    void HandleAbilityTimer()
    {
        if (currentMask == MaskType.Normal)
            return;

        abilityTimer -= Time.deltaTime;
        if (abilityTimer <= 0f)
            SetMask(MaskType.Normal);
    }

    void SetMask(MaskType mask)
    {
        currentMask = mask;
        // Restarting the phase at 0 makes each Bird swing begin by rising from the current height.
        birdFloatTimer = 0f;
        // The Bird is not pulled down while its mask is on.
        rb.gravityScale = mask == MaskType.Bird ? 0f : gravityScale;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        EnemyHealth enemy = other.GetComponent<EnemyHealth>();
        if (enemy != null)
        {
            if (CanKillEnemy())
                enemy.Die();
            else
                Die();
        }
        else if (other.CompareTag("Key"))
        {
            LevelManager.Instance.KeyCollected();
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("Gate"))
        {
            LevelManager.Instance.LevelComplete();
        }
    }

    /// <summary>
    /// Only the Turtle mask kills an enemy on contact.
    /// </summary>
    public bool CanKillEnemy(){ return currentMask == MaskType.Turtle; }
    /// <summary>
    /// Reloading the active scene by name resets the whole level.
    /// </summary>
    public void Die(){ SceneManager.LoadScene(SceneManager.GetActiveScene().name); }
}
