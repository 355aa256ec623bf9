/*
 * Title screen actions: starting the game or opening credits loads the named scene, QuitGame calls
 * Application.Quit, and TitleMenu hides the menu panel that Start shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    public GameObject MenuScreen;
    public GameObject CreditsScreen;

    public string levelToLoad = "Level1";
    public string creditsToLoad = "Credits";

    // Start is called before the first frame update
    void Start()
    {
        MenuScreen.SetActive(true);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(levelToLoad);
    }

    public void TitleMenu()
    {
        MenuScreen.SetActive(false);
    }

    public void ToCredits()
    {
        SceneManager.LoadScene(creditsToLoad);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
