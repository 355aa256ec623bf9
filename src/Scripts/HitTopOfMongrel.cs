using UnityEngine;

public class HitTopOfMongrel : MonoBehaviour
{
    public EnemyHealth enemyHealthMongrel;
    public float bounce;
    public Rigidbody2D rb2d;
    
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
        if (collision.gameObject.tag == "WeakSpotMongrel")
        {
            // Starting from 2, one stomp puts the mongrel into its second phase and a second stomp
            // triggers its death.
            enemyHealthMongrel.health--;
            Debug.Log("-- on mongrel Health");
            rb2d.velocity = new Vector2(rb2d.velocity.x, bounce);
        }
    }
}
