/*
 * Tracks the boss's health. When it reaches zero, plays the boss death animation through
 * BossScript's animator, destroys the boss and its parent, and plays the hit sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    public int health = 1;
    public int currentHealth;
    public AudioSource enemyGettingHitSFX;
    public BossScript bossScript;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        // currentHealth only follows health downward, so it holds the lowest value seen since
        // Start.
        if (health < currentHealth)
        {
            currentHealth = health;
        }

        // Uses <= 0, so overshooting below zero still triggers the death.
        if (health <= 0)
        {
            BossExplode();
        }
    }

    public void BossExplode()
    {
        StartCoroutine(DeathExplosion());
    }

    /// <summary>
    /// Shows KingDead for 0.4 s, then destroys the parent when there is one and this object.
    /// </summary>
    IEnumerator DeathExplosion()
    {
        bossScript.faerieKingAnim.SetBool("KingDead", true);
        yield return new WaitForSeconds(0.4f);
        bossScript.faerieKingAnim.SetBool("KingDead", false);

        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject);
        }
        enemyGettingHitSFX.Play();
        Destroy(gameObject);
    }
}
