/*
 * Sets up Tapdaq ads. Start initialises the ad manager, and while the component is enabled it
 * listens for the config-loaded and ad-available callbacks. When the config arrives, LoadConfig
 * requests only a rewarded video if boughtRemoveAds is at least 1, and otherwise a banner, a video
 * and a rewarded video. A banner reported available is shown at the top at once, and the public
 * Load and Show methods pass fixed tags to the ad manager.
 */
using UnityEngine;


public class InitialiseBanner : MonoBehaviour
{

    public int boughtRemoveAds;
    public bool hasRemovedAds;

    /// <summary>
    /// Tags passed to the ad manager; the video and rewarded Load and Show methods each use the
    /// same field, so a load and its show refer to the same tag.
    /// </summary>
    private string rTag = "reward";
    private string vTag = "video";
    private string bTag = "default";

    void Start() {
        // Initialise the AdManager - Once per application run. 
        // This will request a configuration for the provided API Keys.
        Tapdaq.AdManager.Init();

        
    }

    /// <summary>
    /// Handlers are added here and removed with the same references in OnDisable, so a disabled
    /// component gets no callbacks and re-enabling it does not add them twice.
    /// </summary>
    void OnEnable(){
      Tapdaq.TDCallbacks.TapdaqConfigLoaded += LoadConfig;
      Tapdaq.TDCallbacks.AdAvailable += AdAvailable;
    }

    void OnDisable(){
      Tapdaq.TDCallbacks.TapdaqConfigLoaded -= LoadConfig;
      Tapdaq.TDCallbacks.AdAvailable -= AdAvailable;
    }

    void OnTapdaqConfigLoaded(string message) {
    }

    void LoadConfig () {

        // Example: boughtRemoveAds of 0 loads all three ad types, while 1 or more loads only the
        // rewarded video; hasRemovedAds plays no part.
        if (boughtRemoveAds >= 1) {


            LoadRewardedVideoInterstitial();

        } else {


        LoadBanner();
        LoadVideoInterstitial();
        LoadRewardedVideoInterstitial();
        }
    }

    void AdAvailable (Tapdaq.TDAdEvent e) {

      // Only banner events cause a show; other ad types stay loaded until a Show method is called.
      if (e.adType == "BANNER") Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.TOP);

    }

    public void LoadVideoInterstitial() {

        Tapdaq.AdManager.LoadVideo(vTag);

    }


    public void LoadStaticInterstitial()
    {

        Tapdaq.AdManager.LoadInterstitial(vTag);

    }

    public void LoadRewardedVideoInterstitial()
    {

        Tapdaq.AdManager.LoadRewardedVideo(rTag);

    }


    public void LoadBanner()
    {

        Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.STANDARD);

    }

    public void ShowStaticInterstitial()
    {

    }

    public void ShowVideoInterstitial()
    {

        Tapdaq.AdManager.ShowVideo(vTag);

    }

    public void ShowRewardedVideoInterstitial()
    {

        Tapdaq.AdManager.ShowRewardVideo(rTag);

    }

    public void ShowBanner()
    {

        Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.TOP);

    }

    public void ShowDebugger()
    {

    }
}
