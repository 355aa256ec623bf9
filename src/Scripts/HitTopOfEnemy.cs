/*
 * Lets the player stomp enemies. When its collider hits a WeakSpot-tagged collider, it lowers the
 * EnemyHealth linked to that tag by one, plays a sound, and bounces the player's Rigidbody2D
 * upward.
 */
using UnityEngine;

public class HitTopOfEnemy : MonoBehaviour
{
    public float bounce;
    public Rigidbody2D rb2d;

    public AudioSource enemyGettingHitOnTopSFX;

    //scripts
    public EnemyHealth enemyHealth1;
    /// <summary>
    /// Each slot goes with one tag: WeakSpot uses enemyHealth1, and WeakSpot2 to WeakSpot4 use
    /// slots 2 to 4 in order.
    /// </summary>
    public EnemyHealth enemyHealth2;
    public EnemyHealth enemyHealth3;
    public EnemyHealth enemyHealth4;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The tags are matched exactly, so an enemy's weak spot must carry the tag for its slot.
        if (collision.gameObject.tag == "WeakSpot")
        {
            enemyHealth1.health--;
            enemyGettingHitOnTopSFX.Play();
            // Sets the upward speed to bounce instead of adding to it, so the bounce height is the
            // same whether the player was falling fast or slow.
            rb2d.velocity = new Vector2(rb2d.velocity.x, bounce);
        }

        if (collision.gameObject.tag == "WeakSpot2")
        {
            enemyHealth2.health--;
            enemyGettingHitOnTopSFX.Play();
            rb2d.velocity = new Vector2(rb2d.velocity.x, bounce);
        }
        if (collision.gameObject.tag == "WeakSpot3")
        {
            enemyHealth3.health--;
            enemyGettingHitOnTopSFX.Play();
            rb2d.velocity = new Vector2(rb2d.velocity.x, bounce);
        }
        if (collision.gameObject.tag == "WeakSpot4")
        {
            enemyHealth4.health--;
            enemyGettingHitOnTopSFX.Play();
            rb2d.velocity = new Vector2(rb2d.velocity.x, bounce);
        }
    }
}
