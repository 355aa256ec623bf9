/*
 * Runs a two-stage enemy keyed to its EnemyHealth value. At 2 it patrols at moveSpeed; at 1 it
 * switches the animator to SecondState and moves at updatedMoveSpeed; at 0 it plays a death
 * animation and is destroyed. Any other health value makes Update do nothing. FallPrevention
 * triggers flip its direction in both stages.
 */
using System.Collections;
using UnityEngine;

public class MongrelScript : MonoBehaviour
{
    public EnemyHealth mongrelHealth;
    [SerializeField] private float moveLeft = -1f;
    [SerializeField] private float moveRight = 1f;
    [SerializeField] private float moveSpeed = 4f;
    [SerializeField] private float updatedMoveSpeed = 6f;
    [SerializeField] private bool facingRight;
    public Rigidbody2D mongRB;

    public Animator mongrelAnim;

    public AudioSource enemyGettingHitSFX;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Example: at health 2 facing left, velocity x is -1 times 4, which is -4 units/s.
        if (mongrelHealth.health == 2)
        {
            if (facingRight == false)
            {
                mongRB.velocity = new Vector2(moveLeft * moveSpeed, mongRB.velocity.y);
                FlipEnemy();
            }
            else
            {
                mongRB.velocity = new Vector2(moveRight * moveSpeed, mongRB.velocity.y);
                FlipEnemy();
            }
        }

        // At health 1 the coroutine starts every frame. Each one sets the faster speed at once,
        // for example -1 times 6, which is -6 units/s.
        if (mongrelHealth.health == 1)
        {
            mongrelAnim.SetBool("SecondState", true);
            StartCoroutine(SecondState());

        }

        if (mongrelHealth.health == 0)
        {            
            EnemyExplode();
        }
    }

    public void EnemyExplode()
    {
        StartCoroutine(DeathExplosion());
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

    /// <summary>
    /// The whole effect happens before the yield. The 10000 s wait is followed by no further steps.
    /// </summary>
    IEnumerator SecondState()
    {
        mongrelAnim.SetBool("SecondState", true);

        if (facingRight == false)
        {
            mongRB.velocity = new Vector2(moveLeft * updatedMoveSpeed, mongRB.velocity.y);
            FlipEnemy();            
        }
        else
        {
            mongRB.velocity = new Vector2(moveRight * updatedMoveSpeed, mongRB.velocity.y);
            FlipEnemy();
        }

        yield return new WaitForSeconds(10000f);
    }

    /// <summary>
    /// The markers set the speed using moveSpeed, even in the second stage; the next Update at
    /// health 1 puts updatedMoveSpeed back.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "FallPreventionL")
        {
            Debug.Log("detected");
            facingRight = true;
            mongRB.velocity = new Vector2(moveRight * moveSpeed, mongRB.velocity.y);
        }
        if (collision.gameObject.tag == "FallPreventionR")
        {
            Debug.Log("detected");
            facingRight = false;
            mongRB.velocity = new Vector2(moveLeft * moveSpeed, mongRB.velocity.y);
        }

    }

    /// <summary>
    /// Shows MongDead for 0.2 s, then destroys the parent when there is one, plays the hit sound,
    /// and destroys this object.
    /// </summary>
    IEnumerator DeathExplosion()
    {
        mongrelAnim.SetBool("MongDead", true);
        yield return new WaitForSeconds(0.2f);
        mongrelAnim.SetBool("MongDead", false);

        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
        enemyGettingHitSFX.Play();
        Destroy(gameObject);
    }
}
