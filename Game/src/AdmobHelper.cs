/*
 * Keeps one persistent ad manager for the app. The first instance to start initializes the mobile
 * ads SDK with the app id, creates the interstitial, takes the shared rewarded video object and
 * starts loading an interstitial, and any later copy destroys its own GameObject. Callers reach it
 * through the static instance. Each Show method shows only when the ad reports it has loaded, so a
 * request must come before it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobHelper : MonoBehaviour {
    private const string appId = "ca-app-pub-0000000000000000~0000000000";
    private const string adBlock = "ca-app-pub-0000000000000000/0000000000";
    private const string videoBlock = "ca-app-pub-0000000000000000/0000000001";
    private const string bannerBlock = "ca-app-pub-0000000000000000/0000000002";
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    public BannerView bannerView;
    /// <summary>
    /// Set by the first Start to run; later objects find it non-null and remove themselves.
    /// </summary>
    public static AdmobHelper instance;
    public void Start() {
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        MobileAds.Initialize(appId);
        interstitial = new InterstitialAd(adBlock);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestAD ();
    }
    /// <summary>
    /// With autoShow the video is shown once this load completes; a later request without it does
    /// not show.
    /// </summary>
    public void RequestVideo(bool autoShow)
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, videoBlock);
        // Removing the handler first keeps it attached at most once from this method, so repeated
        // autoShow requests do not stack handlers, and a request without autoShow detaches it.
        rewardBasedVideo.OnAdLoaded -= ShowLoadedVideo;
        if (autoShow)
        {
            rewardBasedVideo.OnAdLoaded += ShowLoadedVideo;
        }
    }
    private void ShowLoadedVideo(object sender, System.EventArgs e)
    {
        rewardBasedVideo.Show();
    }
    /// <summary>
    /// Loads into the interstitial created in Start, so Start must have run first.
    /// </summary>
    public void RequestAD()
    {
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd (request);
    }
    /// <summary>
    /// Creates the banner at the bottom of the screen, then loads it.
    /// </summary>
    public void RequestBanner()
    {
        bannerView = new BannerView(bannerBlock, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    public void ShowVideo()
    {
        // Does nothing when no video has loaded; the show is not queued for later.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
    public void ShowAD()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
