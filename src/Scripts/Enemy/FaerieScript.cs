/*
 * Patrols a flying enemy left and right and makes it jump on a fixed loop with matching Jump and
 * Fall animator flags. It turns at FallPrevention triggers, and it dies with a short animation
 * when its EnemyHealth reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaerieScript : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 1f;
    [SerializeField] private float moveLeft = -1f;
    [SerializeField] private float moveRight = 1f;
    [SerializeField] private float jumpTime;

    [SerializeField] private float jumpForce;
    [SerializeField] private float jumpCoolDown;
    [SerializeField] private bool facingRight;

    private Rigidbody2D faerieRB;
    public Animator faerieAnim;

    public EnemyHealth enemyHealth;

    public AudioSource enemyGettingHitSFX;

    // Start is called before the first frame update
    void Start()
    {
        faerieRB = GetComponent<Rigidbody2D>();

        // Starts the jump loop once; the loop then restarts itself, so it runs for the object's
        // whole life.
        StartCoroutine(ForcedJump());
    }

    // Update is called once per frame
    void Update()
    {
        if(enemyHealth.health == 0)
        {
            StartCoroutine(DeathExplosion());
        }

        // Set in Update rather than FixedUpdate; only x is overwritten, so the jump's vertical
        // speed is kept.
        if (facingRight == false)
        {
            faerieRB.velocity = new Vector2(moveLeft * moveSpeed, faerieRB.velocity.y);
            FlipEnemy();
        }
        else
        {
            faerieRB.velocity = new Vector2(moveRight * moveSpeed, faerieRB.velocity.y);
            FlipEnemy();
        }
    }

    public void EnemyExplode()
    {
        StartCoroutine(DeathExplosion());
    }

    /// <summary>
    /// Facing right mirrors the sprite with x scale -3 and facing left uses 3.
    /// </summary>
    private void FlipEnemy()
    {
        if (facingRight)
        {
            transform.localScale = new Vector2(-3f, 3f);
        }
        else
        {
            transform.localScale = new Vector2(3f, 3f);
        }
    }

    /// <summary>
    /// One cycle lasts 0.2 + 0.45 + 0.3 + 1 = 1.95 s: the jump force comes 0.2 s in, Fall takes
    /// over 0.45 s later, both flags clear 0.3 s after that, and then it waits 1 s.
    /// </summary>
    IEnumerator ForcedJump()
    {
        yield return new WaitForSeconds(0.2f);
        faerieAnim.SetBool("Jump", true);
        // jumpForce is applied as a plain force in a single call, so the jump height depends on
        // its size and on the body's mass.
        faerieRB.AddForce(new Vector2(0 , jumpForce));

        yield return new WaitForSeconds(0.45f);
        faerieAnim.SetBool("Fall", true);
        faerieAnim.SetBool("Jump", false);

        yield return new WaitForSeconds(0.3f);
        faerieAnim.SetBool("Fall", false);
        faerieAnim.SetBool("Jump", false);

        yield return new WaitForSeconds(1f);
        // Starts a fresh coroutine instead of looping, which keeps exactly one jump loop alive at
        // a time.
        StartCoroutine(ForcedJump());
    }

    /// <summary>
    /// Turns the faerie at the patrol markers, right at L and left at R, and sets the velocity
    /// right away.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FallPreventionL")
        {
            facingRight = true;
            faerieRB.velocity = new Vector2(moveRight * moveSpeed, faerieRB.velocity.y);
        }
        if (collision.gameObject.tag == "FallPreventionR")
        {
            facingRight = false;
            faerieRB.velocity = new Vector2(moveLeft * moveSpeed, faerieRB.velocity.y);
        }

    }

    IEnumerator DeathExplosion()
    {
        faerieAnim.SetBool("FaerieDead", true);
        yield return new WaitForSeconds(0.4f);
        faerieAnim.SetBool("FaerieDead", false);

        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
        Destroy(gameObject);
    }
}
