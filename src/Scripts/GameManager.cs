/*
 * Holds the score and the lives count in a single GameManager that lasts across scene loads. Awake
 * looks up the Player's PlayerController, and Start sets up the shared instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    PlayerController playerCTRL;
    public static GameManager instance;
    public int lives = 9;

    public int score;
    
    public void Awake()
    {
        // Needs an object tagged Player in the scene at Awake; without one, FindGameObjectWithTag
        // returns null and this line throws.
        playerCTRL = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    } 

    // Start is called before the first frame update
    void Start()
    {
        // The first GameManager becomes instance. A later one destroys its own GameObject, so
        // score and lives stay on the first.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
