/*
 * Runs the title screen. Start sets "phase", "SecondPlay", "AdOK" and "RewardComplite" to 0. The
 * start button plays a sound and an animation, then after two seconds loads "Opening" when
 * "TitlePoint" is 0 or "Main" when it is 1. ToMain goes straight to "Main" and sets "TitlePoint"
 * to 1, so later starts skip "Opening".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Title : MonoBehaviour
{
    public AudioClip start;
    public AudioSource st;
    public GameObject startButton;
    public Button stBt;
    public GameObject loadCloud;

    void Start()
    {
        PlayerPrefs.SetInt("phase", 0);
        PlayerPrefs.SetInt("SecondPlay", 0);
        PlayerPrefs.SetInt("AdOK", 0);
        PlayerPrefs.SetInt("RewardComplite", 0);
    }
    public void ToMain()
    {
        SceneManager.LoadScene("Main");
        PlayerPrefs.SetInt("TitlePoint", 1);
    }

    public void ToNext()
    {
        st.clip = start;
        st.Play();
        startButton.GetComponent<Animator>().Play("GameIn");
        // Disabling the button keeps a second press from starting another delayed load.
        stBt.interactable = false;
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
        SceneManager.LoadScene("Main");
    }

    IEnumerator WaitOpening()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Opening");
    }

    public void OpenLoad()
    {
        loadCloud.SetActive(true);
    }

    public void CloseLoad()
    {
        loadCloud.SetActive(false);
    }
}
