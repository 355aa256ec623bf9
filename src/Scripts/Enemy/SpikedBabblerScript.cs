/*
 * Patrols an enemy left and right, turns it at FallPrevention triggers, and alternates its
 * animator between FirstState and SecondState every half second. Contact with the Player only
 * writes a log line here.
 */
using System.Collections;
using UnityEngine;

public class SpikedBabblerScript : MonoBehaviour
{
    [SerializeField] private float moveLeft = -1f;
    [SerializeField] private float moveRight = 1f;
    [SerializeField] private float moveSpeed = 4f;
    [SerializeField] private bool facingRight;
    public Rigidbody2D spikedBabblerRB;
    public Animator sbAnim;

    // Start is called before the first frame update
    void Start()
    {
        // The attack-animation loop starts once and then restarts itself, so it runs for the
        // object's whole life.
        StartCoroutine(ForcedAttack());
    }

    // Update is called once per frame
    void Update()
    {
        spikedBabblerRB.velocity = new Vector2(moveLeft * moveSpeed, spikedBabblerRB.velocity.y);
    }

    /// <summary>
    /// Sets x velocity from facingRight on each physics step; y is kept so gravity still applies.
    /// </summary>
    private void FixedUpdate()
    {
        if (facingRight == false)
        {
            spikedBabblerRB.velocity = new Vector2(moveLeft * moveSpeed, spikedBabblerRB.velocity.y);
            FlipEnemy();
        }
        else
        {
            spikedBabblerRB.velocity = new Vector2(moveRight * moveSpeed, spikedBabblerRB.velocity.y);
            FlipEnemy();
        }
    }

    /// <summary>
    /// Facing right mirrors the sprite with x scale -1 and facing left uses 1.
    /// </summary>
    private void FlipEnemy()
    {
        if (facingRight)
        {
            transform.localScale = new Vector2(-1f, 1f);
        }
        else
        {
            transform.localScale = new Vector2(1f, 1f);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("BabblerScript");
        }
    }

    /// <summary>
    /// Each cycle takes 2 s: SecondState at 0.5 s, FirstState at 1.0 s, SecondState at 1.5 s, then
    /// a restart at 2.0 s.
    /// </summary>
    IEnumerator ForcedAttack()
    {
        yield return new WaitForSeconds(0.5f);
        sbAnim.SetBool("SecondState", true);
        sbAnim.SetBool("FirstState", false);
        yield return new WaitForSeconds(0.5f);
        sbAnim.SetBool("SecondState", false);
        sbAnim.SetBool("FirstState", true);
        yield return new WaitForSeconds(0.5f);
        sbAnim.SetBool("SecondState", true);
        sbAnim.SetBool("FirstState", false);

        yield return new WaitForSeconds(0.5f);
        // The new coroutine runs up to its first wait right away, so the two lines after it reset
        // the animator to FirstState for that new cycle's first half second.
        StartCoroutine(ForcedAttack());
        sbAnim.SetBool("FirstState", true);
        sbAnim.SetBool("SecondState", false);
    }

    /// <summary>
    /// Turns the enemy right at the L marker and left at the R marker, and sets the velocity right
    /// away.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "FallPreventionL")
        {
            Debug.Log("detected");
            facingRight = true;
            spikedBabblerRB.velocity = new Vector2(moveRight * moveSpeed, spikedBabblerRB.velocity.y);
        }
        if (collision.gameObject.tag == "FallPreventionR")
        {
            Debug.Log("detected");
            facingRight = false;
            spikedBabblerRB.velocity = new Vector2(moveLeft * moveSpeed, spikedBabblerRB.velocity.y);
        }

    }
}
