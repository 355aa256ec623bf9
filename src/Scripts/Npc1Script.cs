using UnityEngine;

public class Npc1Script : MonoBehaviour
{
    public Animator np1Animation;
    public PlayerController playerCTRL;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The NPC looks happy whenever the player moves vertically, jumping or falling; it resets
        // only at exactly zero.
        if (playerCTRL.rb2d.velocity.y != 0)
        {
            np1Animation.SetBool("Happy", true);
        }
        else
        {
            np1Animation.SetBool("Happy", false);
        }
    }
}
