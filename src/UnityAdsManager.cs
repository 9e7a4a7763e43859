using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads for the rounds: the rewarded video after a continued round, and the money ad that
/// moves on to the loading scene of the chosen language once it ends.
/// </summary>
public class UnityAdsManager : MonoBehaviour
{
    public string gameId = "0000000";
    public string placementId = "rewardedVideo";

    void Start()
    {
        Advertisement.Initialize(gameId, false);
        Advertisement.Load(placementId);
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, new ShowOptions());
        }
    }

    public void ShowRewardedAdMoney()
    {
        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, new ShowOptions { resultCallback = HandleShowResult });
        }
        else
        {
            HandleShowResult(ShowResult.Failed);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("LoadingE");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("LoadingJ");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Loading");
        }
    }
}
