using UnityEngine;

public class DoorOpeningScript : MonoBehaviour
{
    public BossHealth bossHealth;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The door is removed once the boss's health reads exactly zero.
        if (bossHealth.health == 0)
        {
            Destroy(gameObject);
        }
    }
}
