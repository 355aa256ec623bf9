using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int health = 1;
    public int currentHealth;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        // currentHealth follows health only downward; increases are never mirrored.
        if (health < currentHealth)
        {
            currentHealth = health;
        }
    }
}
