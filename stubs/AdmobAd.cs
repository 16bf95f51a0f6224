// Stand-in for the AdmobAd ad plug-in: it shows no ad, it logs what it would show.
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType
    {
        Universal_SmartBanner
    }

    public enum AdLayout
    {
        Top_Centered
    }

    private static AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance()
    {
        return instance;
    }

    public void LoadBannerAd(BannerAdType adType, AdLayout layout)
    {
        Debug.Log("Ad: banner " + adType + " " + layout);
    }

    public void HideBannerAd()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void LoadInterstitialAd(bool display)
    {
        Debug.Log("Ad: interstitial");
    }
}
