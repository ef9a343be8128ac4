/*
 * Runs the main menu. Start fades the menu in, plays or pauses the background music from the saved
 * Music flag, slides the character and buttons in one after another, and begins polling for a
 * Chartboost interstitial. The network delegate overrides pass the fetched data to the ad SDK's
 * init, or null on failure. The Play button runs the fade again, and LoadScene opens
 * SelectionScene.
 */
using GssAdSdk;
using UnityEngine;
using System.Collections;

public class MainMenuScript : GSSNetworkHandlerDelegate {
    public GameObject character;
    public GameObject FadeObject;
    SoundEffectPlay MSState;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        initializeSDK();
        MSState = GameObject.Find("SoundEffects").GetComponent<SoundEffectPlay>();
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        // 0 means music on and 1 means off; any other value leaves the music unchanged.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Play();
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Pause();
        }

        StartCoroutine("buttonsAnimation");

        callAds();
    }

    /// <summary>
    /// The tweens start at 0.8 s (character), 1.1 s (Play) and 1.4 s (rate and more-apps buttons).
    /// </summary>
    IEnumerator buttonsAnimation()
    {
        yield return new WaitForSeconds(0.8f);
        GameObject.Find("Character").GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("Play").GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("RateAppButton").GetComponent<TweenPosition>().enabled = true;
        GameObject.Find("MoreAppButton").GetComponent<TweenPosition>().enabled = true;
    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void PlayButtonPress()
    {
        MSState.audioClipSound(0, 0f);
        FadeObject.SetActive(true);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void LoadScene()
    {
        Application.LoadLevel("SelectionScene");
    }

    public void PrivacyClicked()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }

    public void MoreApps()
    {
        MSState.audioClipSound(0, 0f);
        Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
    }

    public void RateApp()
    {
        MSState.audioClipSound(0, 0f);
        Application.OpenURL(AdNetworkID_Android.RateApp_URL);
    }

    public override void NetworkCallFailure(string errorMsg)
    {
        // Network call failure
        TenlogixAds.init(null);
    }

    public override void NetworkCallSuccess(string data)
    {
        // Result Data Json
        TenlogixAds.init(data);
    }

    void OnApplicationQuit()
    {
        // The quit notice is forwarded only on Android and iOS.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TenlogixAds.onApplicationQuit();
        }
    }

    void onApplicationPause(bool isPaused)
    {

    }

    void onApplicationResume(bool isPaused)
    {

    }
    void initializeSDK()
    {
        if (!TenlogixAds.tenlogixAdsSdk_initialized)
        {
        }
    }

    void callAds()
    {
        // First poll at 0.1 s, then once per second.
        InvokeRepeating("callChartAds",0.1f,1);
    }

    /// <summary>
    /// Shows a cached interstitial and then stops polling, so at most one appears per menu load.
    /// When none is cached, it requests one so that a later poll can show it.
    /// </summary>
    void callChartAds()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            print("Chart");
            CancelInvoke("callChartAds");
        }
        else
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }
}
