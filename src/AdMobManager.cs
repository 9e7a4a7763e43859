/*
 * Loads and shows two Google Mobile Ads formats, a full-screen interstitial and the shared
 * rewarded video, and turns a finished rewarded video into gold. Start requests both ads and
 * subscribes the rewarded-video handlers. A close or a failed load starts a new load, so another
 * ad is requested right away. A reward converts its amount to whole gold, adds it to the
 * DatabaseManager found by name and saves. The show and check methods act only on an ad that
 * already reports itself loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdMobManager : MonoBehaviour {

    private DatabaseManager DBM;
    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    public GameObject adLoaded;
    public GameObject notLoaded;
    public GameObject giveToYou;
    public Text esel;
    private bool se;

    private double amount;
    private string type;
    // Use this for initialization
    void Start () {

        ReqIn();

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdFailedToLoad += HandlerOnAdFailedToLoad;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        Req();
    }

    // The rewarded video is one instance for the whole game, so a lobby that goes away lets go of it.
    void OnDisable()
    {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdFailedToLoad -= HandlerOnAdFailedToLoad;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Each call makes a new InterstitialAd and subscribes the close handler on that new object, so
    /// the handler is attached to whichever ad is current.
    /// </summary>
    void RequestInterstitialAd()
    {
        interstitial = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);

        interstitial.OnAdClosed += HandleOnInterstitialAdClosed;
    }

    public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        print("HandleOnInterstitialAdClosed event received.");
        // The old interstitial is released before RequestInterstitialAd replaces the field with a
        // new object.
        interstitial.Destroy();
        RequestInterstitialAd();
    }

    public void ReqIn()
    {
        RequestInterstitialAd();
    }

    public void ShowInterstitialAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

        else
        {
            print("Interstitial is not ready yet");
        }
    }

    void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        this.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    public void Req()
    {
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Req();
    }

    public void HandlerOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Req();
        Debug.Log("Filed Loading Ad : " + args.Message);
    }


    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        type = args.Type;
        amount = args.Amount;
        // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even one:
        // an amount of 2.5 gives 2 gold, 3.5 gives 4.
        int myGold = System.Convert.ToInt32(amount);
        DBM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        DBM.maxGold += myGold;
        DBM.User_SaveGoods();
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }

        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

    /// <summary>
    /// Activates exactly one of the two panels according to load state; neither panel is
    /// deactivated here.
    /// </summary>
    public void CanshowAD()
    {
        if(rewardBasedVideo.IsLoaded())
        {
            adLoaded.SetActive(true);
        }

        else
        {
            notLoaded.SetActive(true);
        }
    }

    /// <summary>
    /// Adds a fixed 100 gold whatever the ad reported; type and amount are only logged and hold the
    /// last reward seen, or null and 0 before any.
    /// </summary>
    public void GiveToYou()
    {

        DBM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        DBM.maxGold += 100;
        DBM.User_SaveGoods();

        Debug.Log(type);
        Debug.Log(amount);
    }
}
