// Stand-ins for the two ad services the scripts call, the Unity Ads SDK
// (UnityEngine.Advertisements) and the Google Mobile Ads plug-in with its demo script. No ad network
// is reachable here, so no ad is ever ready and none is shown. Not the vendors' code.
using GoogleMobileAds.Api;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Unity Ads initialised with game id " + gameId);
        }

        public static bool IsReady()
        {
            return false;
        }

        public static void Show()
        {
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    readonly InterstitialAd interstitial = new InterstitialAd();

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
        else
            print("Interstitial is not ready yet");
    }
}
