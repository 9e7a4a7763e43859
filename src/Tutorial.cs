/*
 * Steps through a tutorial made of tutoScene pages, with num as the index of the page now shown.
 * NextScene, NextAferPet and NextAferSign each add one to num, show the new page and hide the
 * previous one. At fixed steps NextScene also swaps highlight backgrounds, hand pointers and which
 * next button is visible. Choosing a pet writes the PlayerPrefs keys the pet screens read, and
 * ToMain leaves for the main scene of the stored language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public GameObject[] tutoScene;
    public GameObject[] background;
    public GameObject[] hand;

    public int num = 0;
    
    public Button next;
    public GameObject skip;
    public GameObject nextBttn;
    //Second
    public GameObject nextBttnSecond;
    //Third
    public GameObject nextBttnThird;
    //Lobby
    public GameObject ToMainBttn;

    public bool tutorial = false;

    void Start()
    {
        
    }

    public void NextScene()
    {
        // num must be below tutoScene.Length - 1 before each call, or the index runs past the
        // array.
        num++;
        tutoScene[num].SetActive(true);
        tutoScene[num - 1].SetActive(false);

        // From page 3 the plain next button stays hidden until NextAferSign or a later step shows
        // it again.
        if (num == 3)
        {
            nextBttn.SetActive(false);
        }

        // Pages 7 to 15 pair background and hand indices with the page; for example, page 8 shows
        // background 2 and hand 1 and hides background 1 and hand 0.
        if (num == 7)
        {
            background[1].SetActive(true);
            hand[0].SetActive(true);
            nextBttn.SetActive(false);
            nextBttnThird.SetActive(true);
        }

        if (num == 8)
        {
            background[2].SetActive(true);
            background[1].SetActive(false);
            hand[1].SetActive(true);
            hand[0].SetActive(false);
        }

        if (num == 9)
        {
            background[2].SetActive(false);
            background[1].SetActive(false);
            hand[1].SetActive(false);
            hand[0].SetActive(false);
            nextBttn.SetActive(true);
            nextBttnThird.SetActive(false);
        }
        if (num == 10)
        {
            background[3].SetActive(true);
            hand[2].SetActive(true);
            nextBttn.SetActive(false);
            nextBttnThird.SetActive(true);
        }

        if (num == 11)
        {
            hand[2].SetActive(false);
            hand[3].SetActive(true);
        }
        

        if (num == 12)
        {
            hand[3].SetActive(false);
            hand[4].SetActive(true);
            nextBttn.SetActive(true);
            nextBttnThird.SetActive(false);
        }

        if (num == 13)
        {
            hand[4].SetActive(false);
            hand[5].SetActive(true);
            background[3].SetActive(false);
            background[4].SetActive(true);
            nextBttn.SetActive(false);
            nextBttnThird.SetActive(true);
        }

        if (num == 14)
        {
            hand[5].SetActive(false);
            hand[6].SetActive(true);
            background[4].SetActive(false);
            background[5].SetActive(true);
        }

        if (num == 15)
        {
            hand[6].SetActive(false);
            hand[7].SetActive(true);
            background[5].SetActive(false);
            background[6].SetActive(true);
        }

        if (num == 16)
        {
            // Page 16 swaps the step button for the button that leaves the tutorial.
            ToMainBttn.SetActive(true);
            nextBttnThird.SetActive(false);
        }
    }

    public void ToMain()
    {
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

    public void UnlockFirstPet(int ID)
    {
        // Marks pet ID as unlocked and selected, which are the keys SelectController_Pet and
        // SpawnPets read, then shows the button that calls NextAferPet.
        PlayerPrefs.SetInt("UnlockPet" + ID, 1);
        PlayerPrefs.SetInt("seletionIndexPet",ID);
        nextBttnSecond.SetActive(true);
    }

    public void NextAferPet()
    {
        num++;
        tutoScene[num].SetActive(true);
        tutoScene[num - 1].SetActive(false);
        nextBttnSecond.SetActive(false);
    }

    public void NextAferSign()
    {
        // Only a "ForTuto" value of 1 moves forward; 0, a missing key or any other value leaves
        // the page as it is.
        if (PlayerPrefs.GetInt("ForTuto") == 0)
        {
            return;
        }
        if (PlayerPrefs.GetInt("ForTuto") == 1)
        {
            num++;
            tutoScene[num].SetActive(true);
            tutoScene[num - 1].SetActive(false);
            nextBttn.SetActive(true);
            skip.SetActive(true);
        }

    }
}
