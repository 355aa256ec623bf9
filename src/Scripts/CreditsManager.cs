/*
 * Loads the scene named in levelToLoad when BackToMenu is called, typically from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsManager : MonoBehaviour
{
    public string levelToLoad;

    public void BackToMenu()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
