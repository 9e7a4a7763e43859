using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public GameObject[] loadingMasages;
    Slider slider;

    bool IsDone;

    //타이머 변수
    float fTime;

    AsyncOperation async_operation;

    public bool netTrue;
    public float lodingTime;

    // Start is called before the first frame update
    void Start()
    {
        // With netTrue set, Start loads nothing and Update does nothing, so loading starts only
        // through ToTitle.
        if (!netTrue)
        {
            Time.timeScale = 1;
            LoadingMasage();
            
            // Each language flag is checked on its own, and the scene name follows whichever flag
            // is 1.
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                StartCoroutine(StartLoad("MainE"));
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                StartCoroutine(StartLoad("MainJ"));
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                StartCoroutine(StartLoad("Main"));
            }
        }
    }

    void Update()
    {
        if (!netTrue)
        {
            //흐른시간 누적
            fTime += Time.deltaTime;

            // The scene switches only after lodingTime seconds, even if loading finished earlier,
            // so the message stays up at least that long.
            if (fTime >= lodingTime)
            {
                // 로딩 시간이 지나면 불러온 씬을 활성화합니다.
                async_operation.allowSceneActivation = true;
            }
        }
    }

    void LoadingMasage()
    {
        // The upper bound is exclusive, so the index runs from 0 to Length-1; the array needs at
        // least one message.
        int random = Random.Range(0, loadingMasages.Length);

        // 로딩씬에서 출력할 메시지 선택
        loadingMasages[random].SetActive(true);
    }

    public IEnumerator StartLoad(string strSceneName)
    {
        async_operation = SceneManager.LoadSceneAsync(strSceneName);

        // 씬을 불러올 때, 불러온 씬을 잠시 활성화하지 않습니다.
        // With netTrue, Update never activates it, so it activates as soon as it is loaded.
        async_operation.allowSceneActivation = netTrue;

        // Only the first call waits on progress; later calls return at once. Progress stops at 0.9
        // while activation is held back.
        if (!IsDone)
        {
            IsDone = true;

            while (async_operation.progress < 0.9f)
            {
                yield return true;
            }
        }
    }

    public void ToTitle()
    {
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            StartCoroutine(StartLoad("TitleE"));
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            StartCoroutine(StartLoad("TitleJ"));
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            StartCoroutine(StartLoad("Title"));
        }
    }
}
