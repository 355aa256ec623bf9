using UnityEngine;

public class Npc2Script : MonoBehaviour
{
    public Animator npc2Animation;
    public PlayerController playerCTRL;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Happy stays on while the player rises or falls, and clears only at exactly zero.
        if(playerCTRL.rb2d.velocity.y != 0)
        {
            npc2Animation.SetBool("Happy", true);
        }
        else
        {
            npc2Animation.SetBool("Happy", false);
        }
    }
}
