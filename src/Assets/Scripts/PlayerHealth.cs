/*
 * Tracks the player's health and the lives count on GameManager.instance, redrawing heart and life
 * icons every frame. TakeDamage applies only while PlayerController.canRoll is true. Emptying
 * health costs three lives and respawns the player at the last fountain. Running out of lives
 * plays a death sequence that reloads "Scene 3".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public int maxHealth = 3;
    public int health;
    public bool isHurt;
    public bool isDead;

    public Animator anim;
    public SpriteRenderer spr_;


    public Image heart1;
    public Image heart2;
    public Image heart3;

    public Image life1;
    public Image life2;
    public Image life3;

    private Vector3 originalPos;

    public PlayerController playerCtrl;

    public AudioSource playerDeathSFX;

    // Start is called before the first frame update
    void Start()
    {
        health = maxHealth;
        // originalPos is the respawn point until a fountain trigger moves it.
        originalPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Only 3, 2 and 1 are drawn; TakeDamage resets health to maxHealth before 0 would show.
        if (health == 3)
        {
            heart1.enabled = true;
            heart2.enabled = true;
            heart3.enabled = true;
        }
        if (health == 2)
        {
            heart1.enabled = false;
            heart2.enabled = true;
            heart3.enabled = true;
        }
        if (health == 1)
        {
            heart1.enabled = false;
            heart2.enabled = false;
            heart3.enabled = true;
        }

        //lives for the player
        if(GameManager.instance.lives == 9)
        {
            // Each life icon stands for 3 lives. Counts other than 9, 6 or 3 leave the icons as
            // they were.
            life1.enabled = true;
            life2.enabled = true;
            life3.enabled = true;
        }
        if (GameManager.instance.lives == 6)
        {
            life1.enabled = false;
            life2.enabled = true;
            life3.enabled = true;
        }
        if (GameManager.instance.lives == 3)
        {
            life1.enabled = false;
            life2.enabled = false;
            life3.enabled = true;
        }

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FountainSprite")
        {
            originalPos = transform.position;
        }
    }

    public void TakeDamage(int damage)
    {
        if (playerCtrl.canRoll == true)
        {

        // For example, health 1 and damage 1 give 0, so lives drop from 9 to 6, the player moves
        // to originalPos and health returns to 3.
        health -= damage;
            StartCoroutine(PlayerHurt());

            if (health <= 0)
            {
                GameManager.instance.lives--;
                GameManager.instance.lives--;
                GameManager.instance.lives--;
                transform.position = originalPos;
                health = maxHealth;
                // isDead keeps further hits during the death sequence from starting PlayerDeath
                // again.
                if (GameManager.instance.lives <= 0 && isDead == false)
                {
                    playerDeathSFX.Play();
                    StartCoroutine(PlayerDeath());
                    

                }
               
            }
        }
    }

    IEnumerator PlayerHurt()
    {
        // Gives half a second of hurt state at 30% alpha; PlayerController reads isHurt for the
        // hurt pose.
        isHurt = true;
        anim.SetBool("IsHurt", true);
        spr_.color = new Color(1f, 1f, 1f, .30f);
        yield return new WaitForSeconds(.5f);
        anim.SetBool("IsHurt", false);
        spr_.color = new Color(1f, 1f, 1f, 1);
        isHurt = false;
    }

    IEnumerator PlayerDeath()
    {
        isDead = true;
        anim.SetBool("IsDead", true);
        // Zeroing speed and jump force freezes the controller for the 1.7-second animation before
        // lives reset and the scene reloads.
        playerCtrl.moveSpeed = 0f;
        playerCtrl.jumpForce = 0f;
        yield return new WaitForSeconds(1.7f);
        anim.SetBool("IsDead", false);
        GameManager.instance.lives = 9;
        SceneManager.LoadScene("Scene 3");
        isDead = false;
    }

    IEnumerator PlayerDeathWait()
    {
        yield return new WaitForSeconds(5f);
        isDead = false;
    }
}
