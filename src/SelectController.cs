/*
 * Runs a character selection screen. The children of this object are the models, and Select shows
 * one of them and moves a marker under the matching slot. The chosen index is loaded from and
 * saved to PlayerPrefs. It also tracks two battle slots, BattlNum1 and BattlNum2, toggling each
 * character's slot buttons, badges, ready/selected images and lobby poses. OnEnable rebuilds the
 * model list, then loads, selects, applies unlocks and refreshes the slots in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SelectController : MonoBehaviour
{
    private DatabaseManager databaseManager;
    List<GameObject> models;
    public GameObject selectPlace;
    public Transform[] selectParant;
    public GameObject[] NotSelect;

    public GameObject[] selectNum1;
    public GameObject[] selectNum2;

    public GameObject[] readyImage;
    public GameObject[] selectedImage;

    public GameObject[] lobbyIdle;
    public GameObject[] lobbyselected;

    public Button[] selectButton1;
    public Button[] selectButton2;

    public int seletionIndex = 0;

    private void OnEnable()
    {
        databaseManager = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();

        models = new List<GameObject>();
        // Iterating a Transform yields direct children only. Each one becomes a model in sibling
        // order and starts hidden, so Select is what shows one.
        foreach (Transform t in transform)
        {
            models.Add(t.gameObject);
            t.gameObject.SetActive(false);
        }
        //시작 시 로드
        LoadSeletion();
        //로드한 인덱스의 모델을 선택한다.
        Select(seletionIndex);
        //애들 해금
        UnlockCheck();
        Num2Check();
        // Slot badges and buttons are refreshed only when CatPoint is 2; ReadyHeros runs
        // regardless.
        if (PlayerPrefs.GetInt("CatPoint") == 2)
        {
            CheckBattleNum1();
            CheckBattleNum2();
        }
        ReadyHeros();
    }

    void Update()
    {
        
    }

    public void UnlockCheck()
    {
        for (int i = 0; i < NotSelect.Length; i++)
        {
            // A flag of 1 hides the lock overlay and 0 shows it; any other stored value leaves the
            // overlay as it was.
            if (PlayerPrefs.GetInt("UnlockCat" + i) == 1)
            {
                NotSelect[i].SetActive(false);
            }
            if (PlayerPrefs.GetInt("UnlockCat" + i) == 0)
            {
                NotSelect[i].SetActive(true);
            }
        }
    }

    //인덱스 위치의 게임오브젝트를 활성화한다.
    public void Select(int index)
    {
        seletionIndex = index;
        models[index].SetActive(true);

        for (int i = 0; i < models.Count; i++)
        {
            // For example, Select(2) with four models leaves only model 2 active, then moves the
            // marker under slot 2.
            if (index > i || index < i)
            {
                models[i].SetActive(false);
            }
        }
        SelectPlace();
    }

    //저장된 데이터가 있으면 불러오고 없으면 인덱스를 0으로 설정한다.
    public void LoadSeletion()
    {
        // GetInt returns 0 for a missing key, so a first run selects index 0.
        seletionIndex = PlayerPrefs.GetInt("seletionIndex");
        SelectPlace();
    }

    //선택 인덱스를 저장한다.
    public void SaveSeletion()
    {
        PlayerPrefs.SetInt("seletionIndex", seletionIndex);
    }

    public void SelectPlace()
    {
        // Resetting local position and scale after re-parenting centres the marker in the slot at
        // unit scale.
        selectPlace.transform.SetParent(selectParant[seletionIndex]);
        selectPlace.transform.localPosition = Vector3.zero;
        selectPlace.transform.localScale = new Vector3(1f,1f,1f);
    }

    public void Num2Check()
    {
        if (PlayerPrefs.GetInt("CatPoint") != 2)
        {
            for (int i = 0; i < selectButton2.Length; i++)
            {
                selectButton2[i].interactable = false;
                selectButton1[i].interactable = false;
            }
        }
        if (PlayerPrefs.GetInt("CatPoint") == 2)
        {
            for (int i = 0; i < selectButton2.Length; i++)
            {
                if (PlayerPrefs.GetInt("UnlockCat" + i) != 1)
                {
                    selectButton2[i].interactable = false;
                    selectButton1[i].interactable = false;
                }
                if (PlayerPrefs.GetInt("UnlockCat" + i) == 1)
                {
                    selectButton2[i].interactable = true;
                    selectButton1[i].interactable = true;
                }
            }
        }
    }

    public void SelectNum1(int num)
    {
        // Choosing the character already in slot 2 swaps the slots. For example, with slots 0 and
        // 3, SelectNum1(3) leaves slot 1 = 3 and slot 2 = 0.
        if (num == PlayerPrefs.GetInt("BattlNum2"))
        {
            PlayerPrefs.SetInt("BattlNum2", PlayerPrefs.GetInt("BattlNum1"));
        }
        PlayerPrefs.SetInt("BattlNum1", num);
        ReadyHeros();
        // The later check's writes win where both touch the same button or badge; SelectNum2 runs
        // the two checks in reverse order.
        CheckBattleNum1();
        CheckBattleNum2();
    }

    public void SelectNum2(int num)
    {
        if (num == PlayerPrefs.GetInt("BattlNum1"))
        {
            PlayerPrefs.SetInt("BattlNum1", PlayerPrefs.GetInt("BattlNum2"));
        }
        PlayerPrefs.SetInt("BattlNum2", num);
        ReadyHeros();
        CheckBattleNum2();
        CheckBattleNum1();
    }

    void CheckBattleNum1()
    {
        for (int i = 0; i < selectButton1.Length; i++)
        {
            // Each unlocked character outside slot 1 gets its slot-1 badge cleared and slot-1
            // button enabled, and the slot-2 character's controls are set again on each such pass.
            // The slot-1 character shows the slot-1 badge and cannot be picked for slot 1.
            if (PlayerPrefs.GetInt("BattlNum1") != i && PlayerPrefs.GetInt("UnlockCat" + i) == 1)
            {
                selectButton1[PlayerPrefs.GetInt("BattlNum2")].interactable = true;
                selectButton2[PlayerPrefs.GetInt("BattlNum2")].interactable = false;

                selectNum1[PlayerPrefs.GetInt("BattlNum2")].SetActive(false);
                selectNum2[PlayerPrefs.GetInt("BattlNum2")].SetActive(true);

                selectNum1[i].SetActive(false);
                selectButton1[i].interactable = true;
            }
            if (PlayerPrefs.GetInt("BattlNum1") == i)
            {
                selectButton1[PlayerPrefs.GetInt("BattlNum1")].interactable = false;
                selectButton2[PlayerPrefs.GetInt("BattlNum1")].interactable = true;

                selectNum1[PlayerPrefs.GetInt("BattlNum1")].SetActive(true);
                selectNum2[PlayerPrefs.GetInt("BattlNum1")].SetActive(false);
            }
        }

    }

    void CheckBattleNum2()
    {
        for (int i = 0; i < selectButton2.Length; i++)
        {
            // Mirror of CheckBattleNum1 for slot 2, with the roles of the two slots swapped.
            if (PlayerPrefs.GetInt("BattlNum2") != i && PlayerPrefs.GetInt("UnlockCat" + i) == 1)
            {
                selectButton1[PlayerPrefs.GetInt("BattlNum1")].interactable = false;
                selectButton2[PlayerPrefs.GetInt("BattlNum1")].interactable = true;

                selectNum1[PlayerPrefs.GetInt("BattlNum1")].SetActive(true);
                selectNum2[PlayerPrefs.GetInt("BattlNum1")].SetActive(false);

                selectNum2[i].SetActive(false);
                selectButton2[i].interactable = true;
            }
            if (PlayerPrefs.GetInt("BattlNum2") == i)
            {
                selectButton1[PlayerPrefs.GetInt("BattlNum2")].interactable = true;
                selectButton2[PlayerPrefs.GetInt("BattlNum2")].interactable = false;

                selectNum1[PlayerPrefs.GetInt("BattlNum2")].SetActive(false);
                selectNum2[PlayerPrefs.GetInt("BattlNum2")].SetActive(true);
            }
        }
    }

    public void ReadyHeros()
    {
        for(int i = 0; i < selectedImage.Length; i++)
        {
            // Characters in neither slot show the ready image and idle pose. The two slotted
            // characters are then switched to the selected image and pose.
            if (PlayerPrefs.GetInt("BattlNum1") != i && PlayerPrefs.GetInt("BattlNum2") != i)
            {
                selectedImage[i].SetActive(false);
                readyImage[i].SetActive(true);

                lobbyIdle[i].SetActive(true);
                lobbyselected[i].SetActive(false);
            }
        }

        selectedImage[PlayerPrefs.GetInt("BattlNum1")].SetActive(true);
        readyImage[PlayerPrefs.GetInt("BattlNum1")].SetActive(false);

        selectedImage[PlayerPrefs.GetInt("BattlNum2")].SetActive(true);
        readyImage[PlayerPrefs.GetInt("BattlNum2")].SetActive(false);

        //로비
        lobbyIdle[PlayerPrefs.GetInt("BattlNum1")].SetActive(false);
        lobbyselected[PlayerPrefs.GetInt("BattlNum1")].SetActive(true);

        lobbyIdle[PlayerPrefs.GetInt("BattlNum2")].SetActive(false);
        lobbyselected[PlayerPrefs.GetInt("BattlNum2")].SetActive(true);
    }
}
