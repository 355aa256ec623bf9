/*
 * Drives the player character. Update reads input, sets animator flags and starts jumps, rolls and
 * attacks, while FixedUpdate writes Rigidbody2D velocity for walking, climbing and knockback. A
 * roll pauses both loops. Timed behaviours (roll cooldown, attack swing, double-jump window, NPC
 * dialogue, boss stagger) run as coroutines that reset shared bool fields after a delay. Trigger
 * contacts handle ladders, death zones with life loss and scene reloads, checkpoints, doors, jump
 * pads, NPC talk and the earthquake, reaching into PlayerHealth, BossScript, the NPC scripts and
 * GameManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity adds an AudioSource when this script is attached; Awake fetches it into audi for
/// climbingSFX and walkingSFX.
/// </summary>
[RequireComponent (typeof (AudioSource) )]

public class PlayerController : MonoBehaviour
{
    //movement
    [SerializeField]
    public float moveSpeed = 4f;
    [SerializeField]
    public float jumpForce = 10f;
    /// <summary>
    /// Assigned directly as upward velocity on jump pad contact, replacing any current vertical
    /// speed.
    /// </summary>
    [SerializeField]
    private float jumpPadBounce = 1000f;
    public bool facingRight;
    [SerializeField]
    private Vector2 moveInput;
    private PlayerInputAction playerInputAction;

    public Rigidbody2D rb2d;
    public Transform groundCheck;
    public LayerMask Grounded;
    /// <summary>
    /// True when a ground jump is allowed. JumpWait clears it for one second after each ground
    /// jump, and that window is the only time a double jump can fire.
    /// </summary>
    public bool jumpWait = true;

    [SerializeField]
    private bool doubleJump;
    [SerializeField]
    private bool isGrounded;

    //rolling 
    public bool canRoll = true;
    /// <summary>
    /// canRoll gates new rolls and, through PlayerHealth.TakeDamage, whether damage applies. While
    /// isRolling is true, Update and FixedUpdate skip all input and velocity writes.
    /// </summary>
    public bool isRolling;
    public float rollingPower = 24f;
    public float rollingTime;
    public float rollingCoolDown;

    //attack
    public GameObject attackCircle;
    /// <summary>
    /// True while an attack swing runs; a new attack starts only when it is false.
    /// </summary>
    public bool canAttack;
    public LayerMask enemyLayers;
    public LayerMask bossLayers;
    private float attackRadius = 0.5f;

    //Climb movement
    public float speed = 5f;

    //knockback
    public float KBForce;
    public float KBJump;
    /// <summary>
    /// Remaining knockback time in seconds. While it is above zero, FixedUpdate applies knockback
    /// velocity instead of input movement and counts it down.
    /// </summary>
    public float KBCounter;
    public float KBTotalTime;
    public bool KnockFromRight;

    //climb
    public float upOrDown;
    public bool isLadder;
    public bool isClimbing;

    //respawn
    private Vector3 respawning;

    //Getting required components
    public Animator anim;
    GameManager gameManager;
    public PlayerHealth playerHealth;
    public SpriteRenderer _spr;
    public BossScript bossScript;
    public BossHealth bossHealth;
    public bool bossIsHurt;

    //audio management
    public AudioSource PlayerHurtSFX;
    public AudioSource playerJumpSFX;
    public AudioSource playerRollSFX;
    public AudioSource playerAttackSFX;
    public AudioSource playerClimbSFX;
    AudioSource audi;
    AudioManager audiManager;

    //npc
    public Npc1Script npc1;
    public Npc2Script npc2;
    public Npc3Script npc3;

    public GameObject npc1Text;
    public GameObject npc2Text;
    public GameObject npc3Text;

    public CameraShakeScript camShake;

    //earthquake audio trigger
    public AudioSource earthquakeSFX;
    public bool earthQuakeTrigger;

    private void Awake()
    {
        // Created in Awake because Unity calls Awake before OnEnable, which enables it.
        playerInputAction = new PlayerInputAction();
        // Needs a GameObject tagged AudioManager in the scene; without one FindGameObjectWithTag
        // returns null and this line throws.
        audiManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        audi = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        facingRight = true;
        respawning = transform.position;
        npc1Text.SetActive(false);
        npc2Text.SetActive(false);
        npc3Text.SetActive(false);

    }

    private void OnEnable()
    {
        playerInputAction.Enable();
    }
    private void OnDisable()
    {
        playerInputAction.Disable();
    }

    // Update is called once per frame
    void Update()
    {

        // Set before the roll check, so the speed parameter still tracks velocity during a roll.
        anim.SetFloat("Speed", Mathf.Abs(rb2d.velocity.x));

        if (isRolling)
        {
            return;
        }

        // The vertical axis comes from the legacy Input manager, while horizontal movement and
        // buttons come from playerInputAction.
        upOrDown = Input.GetAxis("Vertical");

        // Climbing needs ladder contact and nonzero vertical input. Releasing the key on a ladder
        // clears isClimbing, so FixedUpdate restores gravity.
        if (isLadder && Mathf.Abs(upOrDown) > 0f)
        {
            anim.SetBool("IsClimb", true);
            anim.SetBool("IsFall", false);
            anim.SetBool("IsJump", false);
            isClimbing = true;
        }
        else
        {
            anim.SetBool("IsClimb", false);
            isClimbing = false;
        }

       

        // Grounded when a collider on the Grounded layers overlaps a 0.4-unit circle at
        // groundCheck.
        isGrounded = (Physics2D.OverlapCircle(groundCheck.position, 0.4f, Grounded));
        moveInput = playerInputAction.Player.Movement.ReadValue<Vector2>();

        // Flips follow actual velocity, not input, and happen only on the ground, so the sprite
        // keeps its direction in the air. The 0.1 threshold ignores drift.
        if(rb2d.velocity.x > 0.1 && !facingRight && isGrounded == true)
        {
            flipPlayer();
        }
        if (rb2d.velocity.x < -0.1 && facingRight && isGrounded == true)
        {
            flipPlayer();
        }

        if(playerInputAction.Player.Jump.triggered)
        {
            anim.SetBool("IsJump", true);

            // A ground jump opens the one-second JumpWait window and arms doubleJump. The else
            // branch allows one mid-air jump inside that window at three quarters force; for
            // example, jumpForce 10 gives an impulse of 7.5.
            if (isGrounded && jumpWait == true)
            {
                StartCoroutine(JumpWait());

                playerJumpSFX.Play();
                rb2d.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
                doubleJump = true;
            }
            else if(doubleJump == true && jumpWait == false)
            {
                playerJumpSFX.Play();
                rb2d.gravityScale = 1;
                rb2d.AddForce(Vector2.up * (jumpForce * .75f), ForceMode2D.Impulse);
                doubleJump = false;
            }
        }

        if (rb2d.velocity.x == 0 && playerHealth.isHurt == true)
        {
            anim.SetBool("IsHurt", true);
        }

        if (rb2d.velocity.y > 0.1 && isClimbing == false)
        {
            anim.SetBool("IsJump", true);
            anim.SetBool("IsHurt", false);
        }
        // Order matters: any vertical speed below 0.1 sets IsFall, including small upward speeds.
        // The next block then clears both flags only at exactly zero.
        if (rb2d.velocity.y < 0.1)
        {
            anim.SetBool("IsJump", false);
            anim.SetBool("IsFall", true);
        }

        if (rb2d.velocity.y == 0)
        {
            anim.SetBool("IsJump", false);
            anim.SetBool("IsFall", false);
        }

        // Both branches start the same roll; the roll's direction comes from
        // transform.localScale.x inside Roll.
        if(playerInputAction.Player.Roll.triggered && facingRight == true && isGrounded == true && canRoll == true)
        {
            playerRollSFX.Play();
            StartCoroutine(Roll());
        }
        if (playerInputAction.Player.Roll.triggered && facingRight == false && isGrounded == true && canRoll == true)
        {
            playerRollSFX.Play();
            StartCoroutine(Roll());
        }

        if(playerInputAction.Player.Attack.triggered && canAttack == false && isClimbing == false)
        {
            playerAttackSFX.Play();
            StartCoroutine(AttackOne());
            
        }
    }

    /// <summary>
    /// Skipping during a roll keeps the roll's burst velocity from being replaced by input
    /// movement.
    /// </summary>
    private void FixedUpdate()
    {
        if (isRolling)
        {
            return;
        }

        if (isClimbing)
        {
            rb2d.gravityScale = 0;
            // Full up input (1) with speed 5 gives a climb speed of 5 units per second, with
            // gravity off while climbing.
            rb2d.velocity = new Vector2(rb2d.velocity.x, upOrDown * speed);
        }
        else
        {
            rb2d.gravityScale = 1;
        }

        if (KBCounter <= 0)
        {
            // Horizontal speed is input times moveSpeed, for example 1 × 4 = 4. Vertical speed is
            // kept, so jumps and falls continue.
            rb2d.velocity = new Vector2(moveInput.x * moveSpeed, rb2d.velocity.y);
        }
        else
        {
            // Knockback velocity applies only while health is at least 1. Inside FixedUpdate,
            // Time.deltaTime returns the fixed step.
            if (KnockFromRight == true && playerHealth.health >= 1)
            {
                rb2d.velocity = new Vector2(-KBForce, KBJump);
            }
            if (KnockFromRight == false && playerHealth.health >= 1) 
            {
                rb2d.velocity = new Vector2(KBForce, KBJump);
            }
            KBCounter -= Time.deltaTime;
        }
        
    }
    /// <summary>
    /// Mirrors the sprite by setting localScale.x to -1 or 1; Roll uses that value as its direction
    /// sign.
    /// </summary>
    void flipPlayer()
    {
        
        if (facingRight)
        {
            transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            transform.localScale = new Vector2(1, 1);
            
        }
        facingRight = !facingRight;
    }

    void Attack()
    {
        // Each collider on enemyLayers inside the circle must carry an EnemyHealth component, and
        // each loses 1 health per swing.
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackCircle.transform.position, attackRadius, enemyLayers);

        foreach(Collider2D enemy in hitEnemies)
        {
            Debug.Log("We hit!");
            enemy.GetComponent<EnemyHealth>().health -=  1;
        }

        Collider2D[] bossEnemies = Physics2D.OverlapCircleAll(attackCircle.transform.position, attackRadius, bossLayers);

        foreach (Collider2D boss in bossEnemies)
        {
            Debug.Log("Boss is hit!");
            boss.GetComponent<BossHealth>().health -= 1;
            // StartCoroutine runs BossHurt up to its first yield immediately, so bossIsHurt is
            // already true at the check below.
            StartCoroutine(BossHurt());

            //knockback for boss
            if(bossIsHurt == true)
            {
                if(facingRight == true)
                {
                    // The stagger uses the bossHealth field, not the hit collider's BossHealth,
                    // and is skipped below 1. The knockback velocity is applied either way.
                    if(bossHealth.health >= 1)
                    {
                        StartCoroutine(BossHurt2());
                    }
                    bossScript.bossRB.velocity = new Vector2(bossScript.KBForce, bossScript.KBJump);
                    Debug.Log("First");
                }
                if (facingRight == false)
                {
                    if (bossHealth.health >= 1)
                    {
                        StartCoroutine(BossHurt3());
                    }
                    bossScript.bossRB.velocity = new Vector2(-bossScript.KBForce, bossScript.KBJump);
                    Debug.Log("Second");
                }
            }
        }
    }

    public void climbingSFX()
    {
        // PlayOneShot lets repeated calls overlap on the shared AudioSource.
        audi.PlayOneShot(audiManager.soundSFX[0]);
    }

    public void walkingSFX()
    {
        audi.PlayOneShot(audiManager.soundSFX[1]);

    }

    //respawning
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Climbing"))
        {
            isLadder = true;  
        }
        // A death zone sends the player to the respawn point, refills health and costs one life.
        // At zero or fewer lives, lives reset to 9 and the named scene loads; for example, 1 life
        // drops to 0 and "Scene 3" loads.
        if (collision.gameObject.tag == "DeathZone")
        {
            transform.position = respawning;
            GameManager.instance.lives--;
            playerHealth.health = playerHealth.maxHealth;
            Debug.Log("life lost");
            if (GameManager.instance.lives <= 0)
            {
                GameManager.instance.lives = 9;
                SceneManager.LoadScene("Scene 3");
            }

        }
        if (collision.gameObject.tag == "DeathZoneSecond")
        {
            transform.position = respawning;
            GameManager.instance.lives--;
            playerHealth.health = playerHealth.maxHealth;
            Debug.Log("life lost second ");
            if (GameManager.instance.lives <= 0)
            {
                GameManager.instance.lives = 9;
                SceneManager.LoadScene("Scene 4");
            }

        }
        if (collision.gameObject.tag == "DeathZoneThird")
        {
            transform.position = respawning;
            GameManager.instance.lives--;
            // This zone costs three lives, so starting from 9 it takes three touches to reload
            // "Scene 4".
            GameManager.instance.lives--;
            GameManager.instance.lives--;
            playerHealth.health = playerHealth.maxHealth;
            Debug.Log("life lost third");
            if (GameManager.instance.lives <= 0)
            {
                GameManager.instance.lives = 9;
                SceneManager.LoadScene("Scene 4");
            }

        }

        if (collision.gameObject.tag == "FountainSprite")
        {
            // Makes the current position the respawn point; PlayerHealth keeps its own respawn
            // point on the same tag.
            respawning = transform.position;
        }

        if (collision.gameObject.tag == "Door")
        {

            SceneManager.LoadScene("Level 2 rescaled");
        }
        if (collision.gameObject.tag == "Door1")
        {

            SceneManager.LoadScene("OutroScene");
        }
        //jump pad
        if (collision.gameObject.tag == "JumpPad")
        {
            // Jump pads are handled in both trigger and collision callbacks, so both trigger and
            // solid pad colliders work.
            rb2d.velocity = new Vector2(rb2d.velocity.x, jumpPadBounce);
        }

        //npc 1 collider
        if (collision.gameObject.tag == "Npc1")
        {
            StartCoroutine(NpcTalk1());
        }

        if (collision.gameObject.tag == "Npc2")
        {
            StartCoroutine(NpcTalk2());
        }

        if (collision.gameObject.tag == "Npc3")
        {
            StartCoroutine(NpcTalk3());
        }

        //earthquake trigger
        if (collision.gameObject.tag == "Earthquake" && earthQuakeTrigger == false)
        {
            // The flag is set before the coroutine's first yield, so repeat contacts are blocked
            // at once.
            StartCoroutine(EarthQuakeTrigger());
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //jump pad
        if (collision.gameObject.tag == "JumpPad")
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, jumpPadBounce);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
         if(collision.CompareTag("Climbing"))
         {
             isLadder = false;
            // Also ends climbing, so FixedUpdate restores gravity on the next step.
            isClimbing = false;
         }
    }

    //coroutines
    IEnumerator Roll()
    {
        // canRoll stays false through the roll and its cooldown, which also blocks damage in
        // PlayerHealth.TakeDamage.
        canRoll = false;
        isRolling = true;
        
        anim.SetBool("IsRoll", true);
        _spr.color = new Color(1f, 1f, 1f, .30f);
        // With rollingPower 24, facing left gives an x velocity of -24; vertical speed is zeroed.
        rb2d.velocity = new Vector2(transform.localScale.x * rollingPower, 0f);
        yield return new WaitForSeconds(rollingTime);
        isRolling = false;

        anim.SetBool("IsRoll", false);
        // The cooldown lasts 1.1 × rollingCoolDown plus one frame, with the sprite held at 30%
        // alpha.
        yield return new WaitForSeconds(rollingCoolDown * 1.1f + Time.deltaTime);
        _spr.color = new Color(1f, 1f, 1f, 1f);
        canRoll = true;
    }

    IEnumerator AttackOne()
    {
        // Hits are checked halfway through the 0.5-second swing.
        canAttack = true;
        anim.SetBool("IsAttack", true);
        yield return new WaitForSeconds(.25f);
        Attack();
        yield return new WaitForSeconds(.25f);
        anim.SetBool("IsAttack", false);

        canAttack = false;
    }

    IEnumerator BossHurt()
    {
        bossIsHurt = true;
        yield return new WaitForSeconds(.5f);
        bossIsHurt = false;
    }

    IEnumerator BossHurt2()
    {
        // For half a second the boss speed is forced, then set to 6 regardless of its earlier
        // value.
        bossScript.updatedMoveSpeed = -5;
        yield return new WaitForSeconds(.5f);
        bossScript.updatedMoveSpeed = 6;
    }

    IEnumerator BossHurt3()
    {
        bossScript.updatedMoveSpeed = 5;
        yield return new WaitForSeconds(.5f);
        bossScript.updatedMoveSpeed = 6;
    }

    IEnumerator NpcTalk1()
    {
        // After a 0.1-second delay, the Talking flag and the text stay on for five seconds. Each
        // touch starts another independent coroutine.
        yield return new WaitForSeconds(0.1f);
        npc1.np1Animation.SetBool("Talking", true);
        npc1Text.SetActive(true);
        yield return new WaitForSeconds(5f);
        npc1.np1Animation.SetBool("Talking", false);
        npc1Text.SetActive(false);
    }

    IEnumerator NpcTalk2()
    {
        yield return new WaitForSeconds(0.1f);
        npc2.npc2Animation.SetBool("Talking", true);
        npc2Text.SetActive(true);
        yield return new WaitForSeconds(5f);
        npc2.npc2Animation.SetBool("Talking", false);
        npc2Text.SetActive(false);
    }

    IEnumerator NpcTalk3()
    {
        yield return new WaitForSeconds(0.1f);
        npc3.npc3Animation.SetBool("Talking", true);
        npc3Text.SetActive(true);
        yield return new WaitForSeconds(5f);
        npc3.npc3Animation.SetBool("Talking", false);
        npc3Text.SetActive(false);
    }

    IEnumerator EarthQuakeTrigger()
    {
        earthQuakeTrigger = true;
        yield return new WaitForSeconds(0.01f);
        camShake.ShakeCamera();
        earthquakeSFX.Play();
        yield return new WaitForSeconds(5f);
        earthQuakeTrigger = false;
    }

    IEnumerator JumpWait()
    {
        // Opens the one-second window in which Update accepts a double jump and blocks another
        // ground jump.
        jumpWait = false;
        yield return new WaitForSeconds(1f);
        jumpWait = true;
    }
}
