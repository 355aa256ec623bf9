using UnityEngine;

/// <summary>
/// Holds health and damage values set in the Inspector for the spiked head.
/// </summary>
public class SpikeHeadScript : MonoBehaviour
{
    private Rigidbody2D spikedBabblerHeadRB;

    public int health;
    public int damage;
    
    // Start is called before the first frame update
    void Start()
    {
        spikedBabblerHeadRB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
        }
    }
}
