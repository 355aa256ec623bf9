/*
 * Pauses and resumes on the Escape key by setting Time.timeScale to 0 or 1 and toggling a pause
 * panel and a settings panel. The public methods and the key handler share the isGamePaused flag,
 * so whichever path pauses, the next Escape resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public bool isGamePaused;
    public GameObject pauseScreen;
    public GameObject settingScreen;

    public string levelToLoad;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale carries over between scene loads, so a scene entered while paused would
        // otherwise stay frozen.
        Time.timeScale = 1;

        pauseScreen.SetActive(false);
        settingScreen.SetActive(false); 
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isGamePaused)
            {
                PausedTheGame();
            }
            else
            {
                ResumeTheGame();
                
            }
            settingScreen.SetActive(false);
        }
    }
    public void PausedTheGame()
    {
        isGamePaused = true;
        pauseScreen.SetActive(true);
        settingScreen.SetActive(false);
        Time.timeScale = 0;
        Cursor.visible = true;

    }

    public void ResumeTheGame()
    {
        isGamePaused = false;
        pauseScreen.SetActive(false);
        Time.timeScale = 1;
        
    }

    public void PlayerSettings()
    {
        pauseScreen.SetActive(false);
        settingScreen.SetActive(true);
    }

    public void BackToTitle()
    {
        SceneManager.LoadScene(levelToLoad);
    }

}
