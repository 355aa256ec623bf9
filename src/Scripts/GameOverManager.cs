/*
 * Loads the scene named in levelToLoad when StartGame is called, typically from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour
{
    public string levelToLoad;

    public void StartGame()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
