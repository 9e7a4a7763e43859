/*
 * Runs a title screen with English, Japanese and Korean canvases. Start sets a language flag from
 * the device language unless another flag is already 1, resets the per-run keys and shows the
 * canvas for the flag that is set. The language buttons first mark a choice and then store it. The
 * three start buttons work alike: after two seconds they load "Opening" on a first run, or else
 * the main scene for the stored language.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Title_Global : MonoBehaviour
{
    public AudioClip start;
    public AudioSource st;
    public GameObject startButtonE;
    public Button stBtE;
    public GameObject startButtonJ;
    public Button stBtJ;
    public GameObject startButtonK;
    public Button stBtK;
    public GameObject loadCloudE;
    public GameObject loadCloudJ;
    public GameObject loadCloudK;

    public GameObject langCanE;
    public GameObject langCanJ;
    public GameObject langCanK;
    public GameObject langSelectBE;
    public GameObject langSelectBJ;
    public GameObject langSelectBK;
    public GameObject langSelectBoard;

    private void Start()
    {
        Debug.Log(Application.systemLanguage);
        // A flag is set here only when the other two are 0, so a language picked earlier wins over
        // the device language; for example, a Japanese device with "SeletedEnglish" at 1 sets
        // nothing. Any other device language sets no flag.
        if(Application.systemLanguage.ToString() == "Korean" && PlayerPrefs.GetInt("SeletedEnglish") == 0 && PlayerPrefs.GetInt("SeletedJapanese") == 0)
        {
            PlayerPrefs.SetInt("SeletedKorean", 1);
        }
        if (Application.systemLanguage.ToString() == "Japanese" && PlayerPrefs.GetInt("SeletedEnglish") == 0 && PlayerPrefs.GetInt("SeletedKorean") == 0)
        {
            PlayerPrefs.SetInt("SeletedJapanese", 1);
        }
        if (Application.systemLanguage.ToString() == "English" && PlayerPrefs.GetInt("SeletedJapanese") == 0 && PlayerPrefs.GetInt("SeletedKorean") == 0)
        {
            PlayerPrefs.SetInt("SeletedEnglish", 1);
        }
        // These per-run keys go back to 0 on every visit to the title.
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("AdOK", 0);
        // The checks run in the order English, Japanese, Korean, so when more than one flag is 1
        // the later canvas ends up shown; when no flag is 1 the language board keeps its scene
        // state.
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            langCanE.SetActive(true);
            langCanJ.SetActive(false);
            langCanK.SetActive(false);
            langSelectBoard.SetActive(false);
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            langCanE.SetActive(false);
            langCanJ.SetActive(true);
            langCanK.SetActive(false);
            langSelectBoard.SetActive(false);
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            langCanE.SetActive(false);
            langCanJ.SetActive(false);
            langCanK.SetActive(true);
            langSelectBoard.SetActive(false);
        }
    }

    /// <summary>
    /// The E, J and K start handlers differ only in which button they animate and disable. A
    /// "TitlePoint" of 0 leads to "Opening", 1 leads to the language's main scene, and any other
    /// value loads nothing.
    /// </summary>
    public void ToNextE()
    {
        st.clip = start;
        st.Play();
        startButtonE.GetComponent<Animator>().Play("GameIn");
        stBtE.interactable = false;
        if (PlayerPrefs.GetInt("TitlePoint") == 0)
        {
            StartCoroutine(WaitOpening());
        }
        if (PlayerPrefs.GetInt("TitlePoint") == 1)
        {
            StartCoroutine(WaitMain());
        }
    }

    public void ToNextJ()
    {
        st.clip = start;
        st.Play();
        startButtonJ.GetComponent<Animator>().Play("GameIn");
        stBtJ.interactable = false;
        if (PlayerPrefs.GetInt("TitlePoint") == 0)
        {
            StartCoroutine(WaitOpening());
        }
        if (PlayerPrefs.GetInt("TitlePoint") == 1)
        {
            StartCoroutine(WaitMain());
        }
    }

    public void ToNextK()
    {
        st.clip = start;
        st.Play();
        startButtonK.GetComponent<Animator>().Play("GameIn");
        stBtK.interactable = false;
        if (PlayerPrefs.GetInt("TitlePoint") == 0)
        {
            StartCoroutine(WaitOpening());
        }
        if (PlayerPrefs.GetInt("TitlePoint") == 1)
        {
            StartCoroutine(WaitMain());
        }
    }

    IEnumerator WaitMain()
    {
        yield return new WaitForSeconds(2f);
        // English maps to the scene "MainE", Japanese to "MainJ" and Korean to "Main"; when no
        // flag is 1, no scene is loaded.
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("MainE");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("MainJ");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Main");
        }
    }

    IEnumerator WaitOpening()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Opening");
    }

    public void OpenLoadJ()
    {
        loadCloudJ.SetActive(true);
    }

    public void CloseLoadJ()
    {
        loadCloudJ.SetActive(false);
    }

    public void OpenLoadE()
    {
        loadCloudE.SetActive(true);
    }

    public void CloseLoadE()
    {
        loadCloudE.SetActive(false);
    }

    public void OpenLoadK()
    {
        loadCloudK.SetActive(true);
    }

    public void CloseLoadK()
    {
        loadCloudK.SetActive(false);
    }

    /// <summary>
    /// Only moves the highlight marker among the three buttons; nothing is stored until a
    /// SelectCanvas call.
    /// </summary>
    public void SelectButtonE()
    {
        langSelectBE.SetActive(true);
        langSelectBJ.SetActive(false);
        langSelectBK.SetActive(false);
    }

    public void SelectButtonJ()
    {
        langSelectBE.SetActive(false);
        langSelectBJ.SetActive(true);
        langSelectBK.SetActive(false);
    }

    public void SelectButtonK()
    {
        langSelectBE.SetActive(false);
        langSelectBJ.SetActive(false);
        langSelectBK.SetActive(true);
    }

    /// <summary>
    /// Stores the choice as a flag of 1 without clearing the other two flags, so the ordered checks
    /// in Start and WaitMain decide the outcome when several are set.
    /// </summary>
    public void SelectCanvasE()
    {
        langCanE.SetActive(true);
        langCanJ.SetActive(false);
        langCanK.SetActive(false);
        langSelectBoard.SetActive(false);
        PlayerPrefs.SetInt("SeletedEnglish", 1);
    }

    public void SelectCanvasJ()
    {
        langCanE.SetActive(false);
        langCanJ.SetActive(true);
        langCanK.SetActive(false);
        langSelectBoard.SetActive(false);
        PlayerPrefs.SetInt("SeletedJapanese", 1);
    }
    public void SelectCanvasK()
    {
        langCanE.SetActive(false);
        langCanJ.SetActive(false);
        langCanK.SetActive(true);
        langSelectBoard.SetActive(false);
        PlayerPrefs.SetInt("SeletedKorean", 1);
    }
}
