/*
 * Shows AdMob ads from the lobby through the AdMobManager found by name at start. Rewarded video
 * plays on request, and interstitials are rationed by a LobbyAds counter in PlayerPrefs.
 * LobbyAdsTrue set to 1 hides both ad buttons and keeps the counter at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LobbyAdsManager : MonoBehaviour
{
    public GameObject[] adsButton;

    private AdMobManager adGoogle;

    // Start is called before the first frame update
    void Start()
    {
        adGoogle = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();

        if (PlayerPrefs.GetInt("LobbyAdsTrue") == 1)
        {
            adsButton[0].gameObject.SetActive(false);
            adsButton[1].gameObject.SetActive(false);
        }
    }

    public void ShowVI() // 동영상
    {
        adGoogle.ShowRewardBasedVideo(); // 광고
    }

    /// <summary>
    /// Starting from 0, calls one to five raise LobbyAds to 5. Call six shows the ad and resets the
    /// counter to 0, which the next check lifts to 1, so every later ad comes on every fifth call.
    /// </summary>
    public void aset() // 전면
    {
        if (PlayerPrefs.GetInt("LobbyAds") >= 5 && PlayerPrefs.GetInt("LobbyAdsTrue") == 0)
        {
            adGoogle.ShowInterstitialAd(); // 광고
            PlayerPrefs.SetInt("LobbyAds", 0);
        }
        if (PlayerPrefs.GetInt("LobbyAds") < 5)
        {
            PlayerPrefs.SetInt("LobbyAds", PlayerPrefs.GetInt("LobbyAds") + 1);
        }
        if (PlayerPrefs.GetInt("LobbyAdsTrue") == 1)
        {
            PlayerPrefs.SetInt("LobbyAds", 0);
        }
    }
}
