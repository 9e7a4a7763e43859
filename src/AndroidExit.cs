/*
 * On Android, holding the Escape (back) key pauses the game by setting the time scale to zero and
 * opens the exit panel for the saved language. Two button handlers either quit the app or close
 * every panel and resume play.
 */
using UnityEngine;

public class AndroidExit : MonoBehaviour
{
    public GameObject Exit;
    public GameObject ExitJ;
    public GameObject ExitE;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The three checks are separate, so each language flag stored as 1 opens its own
            // panel. GetInt returns 0 for a missing key, so no panel opens until a language flag
            // has been saved.
            if (Input.GetKey(KeyCode.Escape) && PlayerPrefs.GetInt("SeletedKorean")==1)
            {
                Time.timeScale = 0f;
                Exit.SetActive(true);
            }

            if (Input.GetKey(KeyCode.Escape) && PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                Time.timeScale = 0f;
                ExitJ.SetActive(true);
            }

            if (Input.GetKey(KeyCode.Escape) && PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                Time.timeScale = 0f;
                ExitE.SetActive(true);
            }
        }
    }

    public void ApplicationQuit()
    {
        Application.Quit();
    }

    public void ApplicationQuitCancle()
    {
        Exit.SetActive(false);
        ExitJ.SetActive(false);
        ExitE.SetActive(false);
        Time.timeScale = 1f;
    }
}
