/*
 * Handles the player's trigger contacts, sorted by the other object's tag. Coins raise the shared
 * GameManager score, fountains refill health, and the other tags start or stop a looping sound.
 * OnTriggerEnter2D starts these effects and OnTriggerExit2D stops them. A ten-second coroutine
 * sets isEmpty so that the fountain's idle sound stays quiet right after a refill.
 */
using System.Collections;
using UnityEngine;

public class CollectingObject : MonoBehaviour
{
    /// <summary>
    /// Looked up on the same GameObject in Start, so this script has to sit on the object that also
    /// carries PlayerHealth.
    /// </summary>
    PlayerHealth playerHealth;
    GameManager gameManager;
    public AudioSource fountainSFX;
    public AudioSource fireSFX;
    public AudioSource portalSFX;
    public AudioSource fountainHealingSFX;
    public AudioSource darkWindSFX;

    public Animator fountainAnim;
    public Animator fountainAnim1;
    public Animator fountainAnim2;
    /// <summary>
    /// True for ten seconds after any fountain refill, which blocks the FountainSprite sound for
    /// that time.
    /// </summary>
    public bool isEmpty;

    void Start()
    {
        playerHealth = GetComponent<PlayerHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PortalSound")
        {
            Debug.Log("This is portal");
            portalSFX.Play();
        }
        if (collision.gameObject.tag == "Coin")
        {
            Destroy(collision.gameObject);
            // Goes through the static GameManager.instance, so a GameManager must have run its
            // Start before the first coin is picked up.
            GameManager.instance.score += 1;
            Debug.Log("You gain a coin");
        }
        if (collision.gameObject.tag == "FountainSprite" && !isEmpty)
        {
            Debug.Log("FountainSprite found");
            fountainSFX.Play();
        }

        // The three fountain tags do the same thing except for which animator they mark empty.
        // Destroying the trigger object makes each fountain heal only once.
        if (collision.gameObject.tag == "Fountain")
        {
            Destroy(collision.gameObject);
            Debug.Log("Fountain found");
            // Refills health to maxHealth rather than adding a fixed amount, so the result does
            // not depend on how hurt the player was.
            playerHealth.health = playerHealth.maxHealth;
            fountainAnim.SetBool("isEmpty", true);
            fountainHealingSFX.Play();
            StartCoroutine(StopFountainSound());
        }

        if (collision.gameObject.tag == "Fountain1")
        {
            Destroy(collision.gameObject);
            Debug.Log("Fountain found");
            playerHealth.health = playerHealth.maxHealth;
            fountainAnim1.SetBool("isEmpty", true);
            fountainHealingSFX.Play();
            StartCoroutine(StopFountainSound());
        }

        if (collision.gameObject.tag == "Fountain2")
        {
            Destroy(collision.gameObject);
            Debug.Log("Fountain found");
            playerHealth.health = playerHealth.maxHealth;
            fountainAnim2.SetBool("isEmpty", true);
            fountainHealingSFX.Play();
            StartCoroutine(StopFountainSound());
            
        }

        if (collision.gameObject.tag == "Fire")
        {
            fireSFX.Play();
        }

        if (collision.gameObject.tag == "DarkWind")
        {
            darkWindSFX.Play();
        }
    }

    /// <summary>
    /// Stops only the sounds started on entry; the portal and healing sounds are left to finish on
    /// their own.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FountainSprite")
        {
            fountainSFX.Stop();
        }
        if (collision.gameObject.tag == "Fire")
        {
            fireSFX.Stop();
        }
        if (collision.gameObject.tag == "DarkWind")
        {
            darkWindSFX.Stop();
        }
    }

    /// <summary>
    /// Holds isEmpty true for 10 s. A second refill within that time starts another coroutine, so
    /// isEmpty turns false 10 s after the first one.
    /// </summary>
    IEnumerator StopFountainSound()
    {
        isEmpty = true;
        yield return new WaitForSeconds(10.0f);
        isEmpty = false;
    }
}
