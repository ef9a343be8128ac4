// Stand-ins for the ad SDKs (Chartboost, Google Mobile Ads, Unity Ads, the GSS ad SDK) and for
// AlternateAdCall. No ad network is reached: each prints what was asked ("ad: ...") and never has an
// ad ready. The URLs are placeholders on an example domain.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public override string ToString() => location;
    }

    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location) => false;
        public static void showInterstitial(CBLocation location) => Engine.Print("ad: chartboost show interstitial " + location);
        public static void cacheInterstitial(CBLocation location) => Engine.Print("ad: chartboost cache interstitial " + location);
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Engine.Print("ad: admob load interstitial " + adUnitId);
        public bool IsLoaded() => false;
        public void Show() => Engine.Print("ad: admob show interstitial " + adUnitId);
        public void Destroy() => Engine.Print("ad: admob destroy interstitial " + adUnitId);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) => Engine.Print("ad: unity ads initialize " + gameId);
        public static bool IsReady() => false;
        public static void Show() => Engine.Print("ad: unity ads show");
    }
}

namespace GssAdSdk
{
    /// <summary>The SDK's base for a script that receives its network call results.</summary>
    public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);
    }

    public static class TenlogixAds
    {
        public static bool tenlogixAdsSdk_initialized;
        public static void init(string data) => Engine.Print("ad: tenlogix init");
        public static void onApplicationQuit() => Engine.Print("ad: tenlogix quit");
    }

    public static class AdNetworkID_Android
    {
        public const string MORE_APPS_URL = "https://apps.example/more-apps";
        public const string RateApp_URL = "https://apps.example/rate-app";
    }
}

public static class AlternateAdCall
{
    public static void CallInterstitialAd(string reason) => Engine.Print("ad: alternate interstitial " + reason);
}
