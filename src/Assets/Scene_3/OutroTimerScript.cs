using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OutroTimerScript : MonoBehaviour
{
    bool nextScene;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartTimer());
    }

    // Update is called once per frame
    void Update()
    {
        if (nextScene)
        {
            SceneManager.LoadScene("TitleMenu");
        }
    }

    IEnumerator StartTimer()
    {
        // After 18 seconds the flag is set, and Update loads TitleMenu on the next frame.
        yield return new WaitForSeconds(18f);
        nextScene = true;
    }
}
