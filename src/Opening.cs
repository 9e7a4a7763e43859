/*
 * Steps through opening panels one Next press at a time, with num as the shared index of the
 * newest shown panel. NextScene clears earlier panels in groups, so each group builds up on
 * screen. At panel 21 it moves on to the tutorial or main scene for the chosen language. OMKnext
 * only adds panels until the last one is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Opening : MonoBehaviour
{
    public GameObject[] openingScenes;
    public int num;
    public Button next;

    public bool opening;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void NextScene()
    {
        num += 1;
        openingScenes[num].SetActive(true);

        // Groups end at panels 3, 7 and 13. Reaching panel 4 hides 0–3, panel 8 hides 0–7 and
        // panel 14 hides 0–13, leaving only the newest group visible.
        if (num > 3)
        {
            for (int i = 0; i < 4; i++)
            {
                openingScenes[i].SetActive(false);
            }
        }
        if (num > 7)
        {
            for (int i = 0; i < 8; i++)
            {
                openingScenes[i].SetActive(false);
            }
        }
        if (num > 13)
        {
            for (int i = 0; i < 14; i++)
            {
                openingScenes[i].SetActive(false);
            }
        }
        // With opening true, TitlePoint is set to 1 and the tutorial loads; otherwise the main
        // scene loads. Each language flag picks the E, J or unsuffixed scene.
        if (num == 21)
        {
            next.interactable = false;
            StartCoroutine(waitScene());
            if (opening == true && PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                PlayerPrefs.SetInt("TitlePoint", 1);
                SceneManager.LoadScene("TutorialE");
            }
            if (opening == true && PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                PlayerPrefs.SetInt("TitlePoint", 1);
                SceneManager.LoadScene("TutorialJ");
            }
            if (opening == true && PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                PlayerPrefs.SetInt("TitlePoint", 1);
                SceneManager.LoadScene("Tutorial");
            }
            if (opening == false && PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("MainE");
            }
            if (opening == false && PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("MainJ");
            }
            if (opening == false && PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Main");
            }
        }
    }
    public void OMKnext()
    {
        num += 1;
        openingScenes[num].SetActive(true);
        // Disabling the button once the last array index is shown keeps presses from pushing num
        // past the array's end.
        if (num >= openingScenes.Length - 1)
        {
            next.interactable = false;

        }
    }

    IEnumerator waitScene()
    {
        yield return new WaitForSeconds(4f);

    }
}
