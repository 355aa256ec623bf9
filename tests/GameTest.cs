/*
 * Prepares each scenario test. The constructor destroys any GameManager left over from an earlier
 * test, restores time scale 1, loads Level1 through Host.Run and caches the player's controller,
 * health and body. Helpers find objects by name and read the camera noise and the active scene.
 * Tests run one at a time because input, scenes and GameManager.instance are all static state.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameObject player;
    protected PlayerController ctrl;
    protected PlayerHealth health;
    protected Rigidbody2D rb;

    protected GameTest()
    {
        // GameManager.instance outlives scene loads, so without this, lives and score would carry
        // over from the previous test.
        if (GameManager.instance)
        {
            Object.Destroy(GameManager.instance.gameObject);
        }
        // A test that ends while paused would otherwise leave the time scale at 0 for the next
        // one.
        Time.timeScale = 1f;
        Run("load Level1");
        player = GameObject.Find("Player");
        ctrl = player.GetComponent<PlayerController>();
        health = player.GetComponent<PlayerHealth>();
        rb = player.GetComponent<Rigidbody2D>();
    }

    protected static void Run(string command)
    {
        Host.Run(command);
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static CinemachineBasicMultiChannelPerlin CameraNoise()
    {
        return Get<CinemachineVirtualCamera>("CM vcam").GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }
}
