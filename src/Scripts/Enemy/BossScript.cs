/*
 * Drives the boss from PlayerController.bossIsHurt. While that flag is false, the boss runs in the
 * direction opposite its bossFacingRight flag at updatedMoveSpeed. While it is true, the boss gets
 * small upward impulses. Animator parameters follow the Rigidbody2D velocity, and any upward speed
 * above 0.1 triggers a brief camera shake through CameraShakeScript. FallPrevention triggers flip
 * the facing flag.
 */
using System.Collections;
using UnityEngine;

public class BossScript : MonoBehaviour
{
    public bool bossFacingRight;
    public float moveSpeed = 2f;
    public float updatedMoveSpeed = 4f;
    [SerializeField] private float moveLeft = -1f;
    [SerializeField] private float moveRight = 1f;

    public bool KnockFromRight;
    public float KBForce = 1f;
    public float KBJump = 1f;

    //variables for bossScript
    public PlayerController playerCTRL;
    public Rigidbody2D bossRB;
    public Animator faerieKingAnim;
    public CameraShakeScript camShake;

    // Start is called before the first frame update
    void Start()
    {
        bossRB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is the absolute horizontal speed, so moving left and moving right drive the
        // animation the same way.
        faerieKingAnim.SetFloat("Speed", Mathf.Abs(bossRB.velocity.x));

        // IsHurt is tied to vertical motion: it is true whenever y velocity is not exactly zero,
        // which covers both jumping and falling.
        if (bossRB.velocity.y == 0)
        {
            faerieKingAnim.SetBool("IsHurt", false);
        }
        else
        {
            faerieKingAnim.SetBool("IsHurt", true);
        }

        // Example: a JumpUp impulse lifts the body above 0.1 units/s, and from then on each frame
        // of the rise starts a shake coroutine.
        if (bossRB.velocity.y > 0.1)
        {
            StartCoroutine(CamShakeIE());
        }

        // When bossFacingRight is true, RunLeft sets velocity to moveLeft times updatedMoveSpeed,
        // which is -4 units/s after a 0.1 s delay.
        if (playerCTRL.bossIsHurt == false && bossFacingRight == true)
        {            
            FlipEnemy();
            StartCoroutine(RunLeft());            
        }

        if (playerCTRL.bossIsHurt == false && bossFacingRight == false)
        {
            FlipEnemy();
            StartCoroutine(RunRight());            
        }

        // The 0.08 impulse per coroutine is small, but one starts every frame while bossIsHurt
        // holds, so the lift adds up over frames.
        if (playerCTRL.bossIsHurt)
        {
            StartCoroutine(JumpUp());
        }
    }

    /// <summary>
    /// Opposite to the other enemies: facing right uses x scale 3 and facing left uses -3.
    /// </summary>
    private void FlipEnemy()
    {
        if (bossFacingRight)
        {
            transform.localScale = new Vector2(3f, 3f);
        }
        else
        {
            transform.localScale = new Vector2(-3f, 3f);
        }
    }

    /// <summary>
    /// At the L marker the flag becomes false, so Update runs the boss right; at the R marker it
    /// becomes true and Update runs it left. The velocity set here at moveSpeed is replaced by the
    /// running coroutines 0.1 s later.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "FallPreventionL")
        {
            Debug.Log("detected");
            bossFacingRight = false;
            bossRB.velocity = new Vector2(moveRight * moveSpeed, bossRB.velocity.y);
        }
        if (collision.gameObject.tag == "FallPreventionR")
        {
            Debug.Log("detected");
            bossFacingRight = true;
            bossRB.velocity = new Vector2(moveLeft * moveSpeed, bossRB.velocity.y);
        }
    }

    IEnumerator RunLeft()
    {
        yield return new WaitForSeconds(0.1f);
        bossRB.velocity = new Vector2(moveLeft * updatedMoveSpeed, bossRB.velocity.y);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator RunRight()
    {
        yield return new WaitForSeconds(0.1f);
        bossRB.velocity = new Vector2(moveRight * updatedMoveSpeed, bossRB.velocity.y);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator JumpUp()
    {
        yield return new WaitForSeconds(0.01f);
        bossRB.AddForce(Vector2.up * 0.08f, ForceMode2D.Impulse);
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Shakes for about 0.02 s and then forces the amplitude back to zero, which also clears the
    /// timer in CameraShakeScript.
    /// </summary>
    IEnumerator CamShakeIE()
    {
        yield return new WaitForSeconds(0.01f);
        camShake.ShakeCamera();
        yield return new WaitForSeconds(0.02f);
        camShake.StopShake();
    }
}
