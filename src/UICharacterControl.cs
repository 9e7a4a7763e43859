/*
 * Controls one cat entry in the character screen, identified by ID. On enable it finds shared
 * managers by object name and sets the select markers from the "UnlockCat" key and "CatPoint".
 * Each of the three unlock handlers first checks a cost or requirement. It then writes the unlock
 * key, hides the lock visuals, calls the cat SelectController and UImanager, plays an effect and
 * refreshes the markers.
 */
using UnityEngine;
using System.Collections;
using Singleton;
using System.Collections.Generic;

public class UICharacterControl : MonoBehaviour
{
    private DatabaseManager databaseManager;
    private UImanager uiManager;
    private SpawnPlayers spawnPlayers;
    private SelectController selectCon;
    public int ID;
    public GameObject UnlockButton;
    public GameObject UnlockEffect;
    public GameObject buyChar;
    public Transform UnlockEffectPlace;

    public GameObject[] selectNum;
    public GameObject lockcat;

    public int unlock;

    void OnEnable()
    {
        // GameObject.Find only returns active objects, so objects named "DatabaseManager",
        // "SpawnPlayers", "Cats" and "UImanager" must be active in the scene.
        databaseManager = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        spawnPlayers = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        selectCon = GameObject.Find("Cats").GetComponent<SelectController>();
        uiManager = GameObject.Find("UImanager").GetComponent<UImanager>();

        // Writes 1 to "UnlockCat0" and to unlock on every enable, so the first cat counts as
        // unlocked.
        PlayerPrefs.SetInt("UnlockCat0", unlock = 1);
        for (int a = 0; a < selectNum.Length; a++)
        {
            // An unlocked cat shows its markers only when "CatPoint" is 2; an unlocked cat with
            // any other "CatPoint" value keeps whatever state the markers already had.
            if (PlayerPrefs.GetInt("UnlockCat" + ID) == 1 && PlayerPrefs.GetInt("CatPoint") == 2)
            {
                UnlockButton.SetActive(false);
                selectNum[a].SetActive(true);
            }
            if (PlayerPrefs.GetInt("UnlockCat" + ID) == 0)
            {
                UnlockButton.SetActive(true);
                selectNum[a].SetActive(false);
            }
        }
    }

    void Update()
    {

    }

    IEnumerator WhiteAction()
    {

        // Switches the lobby figure for ID from idle to selected before spawning the effect, which
        // is removed after 1.2 seconds.
        selectCon.lobbyIdle[ID].SetActive(false);
        selectCon.lobbyselected[ID].SetActive(true);
        GameObject ueffect = Instantiate(UnlockEffect, UnlockEffectPlace.transform.position, UnlockEffectPlace.transform.rotation);
        ueffect.transform.SetParent(UnlockEffectPlace);
        ueffect.transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(1.2f);
        Destroy(ueffect);
    }

    public void OpenBuyChar()
    {
        buyChar.SetActive(true);

    }

    public void ClosedBuyChar()
    {
        buyChar.SetActive(false);

    }

    public void UnlockUseStone(int price)
    {
        // The two checks are exclusive because the first does not change catStone; for example,
        // catStone 50 with price 30 passes and leaves 20.
        if (databaseManager.catStone < price)
        {
            uiManager.notStone.SetActive(true);
        }

        if (databaseManager.catStone >= price)
        {
            // A "CatPoint" below 2 (0 when the key is missing) shows the tutorial tag. The value
            // is then set to 2, so later unlocks skip the tag and OnEnable can show markers.
            if (PlayerPrefs.GetInt("CatPoint") < 2)
            {
                uiManager.tutoTagSelect.SetActive(true);
            }
            PlayerPrefs.SetInt("CatPoint", 2);

            // The price is taken off in memory first, then User_SaveGoods is called after the
            // deduction.
            databaseManager.catStone -= price;
            databaseManager.User_SaveGoods();
            UnlockButton.SetActive(false);
            lockcat.SetActive(false);

            PlayerPrefs.SetInt("UnlockCat" + ID, unlock = 1);
            selectCon.SelectNum2(ID); 
            selectCon.Num2Check();
            
            uiManager.Limit();

            StartCoroutine(WhiteAction());

            // Re-reads the key just written as 1, so unless a call in between changes it, every
            // marker is shown and the unlock button is hidden.
            for (int a = 0; a < selectNum.Length; a++)
            {
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 1)
                {
                    UnlockButton.SetActive(false);
                    selectNum[a].SetActive(true);
                }
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 0)
                {
                    UnlockButton.SetActive(true);
                    selectNum[a].SetActive(false);
                }
            }
        }
    }

    public void UnlockUseGold(int price)
    {
        // Follows the same flow as the stone unlock but pays from maxGold, and shows notGold when
        // the amount is short.
        if (databaseManager.maxGold < price)
        {
            uiManager.notGold.SetActive(true);
        }

        if (databaseManager.maxGold >= price)
        {
            if (PlayerPrefs.GetInt("CatPoint") < 2)
            {
                uiManager.tutoTagSelect.SetActive(true);
            }
            PlayerPrefs.SetInt("CatPoint", 2);

            databaseManager.maxGold -= price;
            databaseManager.User_SaveGoods();
            UnlockButton.SetActive(false);
            lockcat.SetActive(false);

            PlayerPrefs.SetInt("UnlockCat" + ID, unlock = 1);
            selectCon.SelectNum2(ID);
            selectCon.Num2Check();
            StartCoroutine(WhiteAction());
            uiManager.Limit();
            for (int a = 0; a < selectNum.Length; a++)
            {
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 1)
                {
                    UnlockButton.SetActive(false);
                    selectNum[a].SetActive(true);
                }
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 0)
                {
                    UnlockButton.SetActive(true);
                    selectNum[a].SetActive(false);
                }
            }
        }
    }

    public void UnlockUseLab()
    {
        // Only a "LabLevel" of exactly 5 unlocks; no currency is taken, though User_SaveGoods is
        // still called.
        if (PlayerPrefs.GetInt("LabLevel") != 5)
        {
            uiManager.notLab.SetActive(true);
        }

        if (PlayerPrefs.GetInt("LabLevel") == 5)
        {
            databaseManager.User_SaveGoods();
            UnlockButton.SetActive(false);
            lockcat.SetActive(false);

            PlayerPrefs.SetInt("UnlockCat" + ID, unlock = 1);
            selectCon.Num2Check();
            selectCon.SelectNum2(ID);
            uiManager.Limit();
            StartCoroutine(WhiteAction());
            for (int a = 0; a < selectNum.Length; a++)
            {
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 1)
                {
                    UnlockButton.SetActive(false);
                    selectNum[a].SetActive(true);
                }
                if (PlayerPrefs.GetInt("UnlockCat" + ID) == 0)
                {
                    UnlockButton.SetActive(true);
                    selectNum[a].SetActive(false);
                }
            }
            // Here the tutorial tag check runs last, after the effect and the marker refresh, with
            // the same rule as the paid unlocks.
            if (PlayerPrefs.GetInt("CatPoint") < 2)
            {
                uiManager.tutoTagSelect.SetActive(true);
            }
            PlayerPrefs.SetInt("CatPoint", 2);
        }
    }
}
