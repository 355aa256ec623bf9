using UnityEngine;

public class EnemyTopCheck : MonoBehaviour
{
    [SerializeField] private Rigidbody2D playerRb;

    //using an on trigger when the enemy collider 2d is a trigger
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<EnemyHealth>())
        {
            // Zeroing y first gives the 300-unit upward force the same result whether the player
            // was rising or falling.
            playerRb.velocity = new Vector2(playerRb.velocity.x, 0);
            playerRb.AddForce(Vector2.up * 300);
        }
    }
}
