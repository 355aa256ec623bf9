/*
 * Walks an enemy left or right, turning at FallPrevention triggers and mirroring its sprite to
 * match. It dies when its linked EnemyHealth reaches zero, which HitTopOfEnemy lowers by stomping.
 */
using System.Collections;
using UnityEngine;

public class BabblerScript : MonoBehaviour
{
    /// <summary>
    /// The sign gives the direction: moveLeft times moveSpeed is -8 units/s and moveRight times
    /// moveSpeed is 8 units/s.
    /// </summary>
    [SerializeField] private float moveLeft = -2f;
    [SerializeField] private float moveRight = 2f;
    [SerializeField] private float moveSpeed = 4f;
    [SerializeField] private bool facingRight;
    private Rigidbody2D babblerRB;
    public EnemyHealth enemyHealth;
    public Animator babblerAnimation;
    public AudioSource enemyGettingHitSFX;

    // Start is called before the first frame update
    void Start()
    {
        babblerRB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (enemyHealth.health == 0)
        {
            StartCoroutine(DeathExplosion());
        }

        babblerRB.velocity = new Vector2(moveLeft * moveSpeed, babblerRB.velocity.y);
    }

    /// <summary>
    /// Sets the horizontal speed from facingRight on every physics step and keeps the vertical
    /// speed, so gravity and jumps still act on y.
    /// </summary>
    private void FixedUpdate()
    {
        if (facingRight == false)
        {
            babblerRB.velocity = new Vector2(moveLeft * moveSpeed, babblerRB.velocity.y);
            FlipEnemy();
        }
        else
        {
            babblerRB.velocity = new Vector2(moveRight * moveSpeed, babblerRB.velocity.y);
            FlipEnemy();
        }
    }
    
    public void EnemyExplode()
    {
        StartCoroutine(DeathExplosion());
    }

    /// <summary>
    /// Facing right mirrors the sprite with x scale -1.25 and facing left uses 1.25; the size stays
    /// 1.25 either way.
    /// </summary>
    private void FlipEnemy()
    {
        if (facingRight)
        {
            transform.localScale = new Vector2(-1.25f, 1.25f);
        }
        else
        {
            transform.localScale = new Vector2(1.25f, 1.25f);
        }
    }

    /// <summary>
    /// The L marker turns the enemy right and the R marker turns it left. The velocity is also set
    /// here, so the turn takes effect at once rather than at the next physics step.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FallPreventionL")
        {
            facingRight = true;
            babblerRB.velocity = new Vector2(moveRight * moveSpeed, babblerRB.velocity.y);
        }
        if (collision.gameObject.tag == "FallPreventionR")
        {
            facingRight = false;
            babblerRB.velocity = new Vector2(moveLeft * moveSpeed, babblerRB.velocity.y);
        }

    }

    /// <summary>
    /// Shows the death animation for 0.2 s, then removes the enemy.
    /// </summary>
    IEnumerator DeathExplosion()
    {
        babblerAnimation.SetBool("BabDead", true);
        yield return new WaitForSeconds(0.2f);
        babblerAnimation.SetBool("BabDead", false);

        // Destroys the parent as well when there is one, so a wrapper object holding the enemy and
        // its weak spot goes with it.
        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
        Destroy(gameObject);
    }
}
