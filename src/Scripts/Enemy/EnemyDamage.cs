/*
 * Damages the player on physical contact, unless PlayerHealth already has the player marked as
 * hurt. It sets PlayerController's knockback counter and direction, then applies damage and plays
 * a sound.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    public int damage;
    public PlayerHealth playerHealth;
    public PlayerController playerCTRL;
    public AudioSource enemyDoingDamageSFX;

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player" && playerHealth.isHurt == false)
        {
            // Starting the counter at KBTotalTime arms the knockback for its full duration.
            playerCTRL.KBCounter = playerCTRL.KBTotalTime;

            // The direction comes from x positions. A player at or left of the enemy gets
            // KnockFromRight true, and a player to the right gets false; equal x counts as from
            // the right.
            if (collision.transform.position.x <= transform.position.x)
            {
                playerCTRL.KnockFromRight = true;
            }

            if (collision.transform.position.x > transform.position.x)
            {
                playerCTRL.KnockFromRight = false;
            }

            playerHealth.TakeDamage(damage);
            enemyDoingDamageSFX.Play();

            Debug.Log("Enemy Damage");
        }
    }
}
