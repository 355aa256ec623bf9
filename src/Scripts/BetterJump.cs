/*
 * Makes jumps feel snappier by adding extra gravity to the Rigidbody2D on the way down, and on the
 * way up whenever the Jump action is not held. The input actions object is created in Awake and
 * enabled in OnEnable; Awake runs first, so it exists when enabled.
 */
using UnityEngine;

public class BetterJump : MonoBehaviour
{
    public float FallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;
    private Rigidbody2D rb2d;
    private PlayerInputAction playerInputAction;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        playerInputAction = new PlayerInputAction();
    }

    private void OnEnable()
    {
        playerInputAction.Enable();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (rb2d.velocity.y < 0)
        {
            // With FallMultiplier 2.5 this adds 1.5 times gravity on top of normal gravity, so the
            // body falls at 2.5 times gravity in total.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (FallMultiplier - 1f) * Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0)
        {
            // Releasing Jump early while rising applies lowJumpMultiplier, so tapping gives a
            // shorter jump than holding.
            if (!playerInputAction.Player.Jump.IsPressed())
            {
                rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1f) * Time.deltaTime;
            }
        }
    }
}
