// Stand-in for the ad wrapper (no real ads here): the scene holds it on an object tagged
// "Advertis". An interstitial is requested, then shown once; the banner shows and hides. Each call
// that changes something prints what it did.
using UnityEngine;

public class Advertis : MonoBehaviour
{
    public bool interstitialLoaded;
    public bool bannerShown;

    public void RequestInterstitial()
    {
        if (interstitialLoaded) return;
        interstitialLoaded = true;
        Engine.Print("ad: interstitial requested");
    }

    /// <summary>Shows a loaded interstitial; a new request is needed for the next one.</summary>
    public void ShowInterstitial()
    {
        if (!interstitialLoaded)
        {
            Engine.Print("ad: no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        Engine.Print("ad: interstitial shown");
    }

    public void ShowBanner()
    {
        if (bannerShown) return;
        bannerShown = true;
        Engine.Print("ad: banner shown");
    }

    public void HideBanner()
    {
        if (!bannerShown) return;
        bannerShown = false;
        Engine.Print("ad: banner hidden");
    }
}
