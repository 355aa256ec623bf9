using UnityEngine;

public class Npc3Script : MonoBehaviour
{
    public Animator npc3Animation;
    public PlayerController playerCTRL;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // As in Npc2Script, any nonzero vertical player velocity sets Happy.
        if (playerCTRL.rb2d.velocity.y != 0)
        {
            npc3Animation.SetBool("Happy", true);
        }
        else
        {
            npc3Animation.SetBool("Happy", false);
        }
    }
}
