// Stand-in for the ad networks' SDKs (AdColony, AppLovin, Appnext, Fyber, NativeX and the MyOffers
// wall): ad services, not rebuilt. No ad is fetched or shown; what would show is printed.
using System;
using UnityEngine;

public static class AdNetworks
{
    /// <summary>
    /// Whether the networks have a video ready; the host sets it.
    /// </summary>
    public static bool videoReady = true;

    private static string _openWall;
    private static Action<int> _onCredit;

    public static bool isVideoReady(string network)
    {
        return videoReady;
    }

    /// <summary>
    /// A shown video ends complete; with none ready it ends at once, incomplete.
    /// </summary>
    public static void showVideo(string network, Action<bool> onEnd)
    {
        Debug.Log(network + (videoReady ? " video watched" : " has no video ready"));
        onEnd(videoReady);
    }

    public static void showInterstitial(string network)
    {
        Debug.Log(network + " interstitial shown");
    }

    public static void showBanner(string network)
    {
        Debug.Log(network + " banner shown");
    }

    /// <summary>
    /// The wall stays open until its network credits clicks.
    /// </summary>
    public static void showOfferwall(string network, Action<int> onCredit)
    {
        _openWall = network;
        _onCredit = onCredit;
        Debug.Log(network + " offerwall opened");
    }

    public static void credit(int clicks)
    {
        if (_onCredit == null)
        {
            Debug.Log("No offerwall is open");
            return;
        }
        Action<int> onCredit = _onCredit;
        _onCredit = null;
        Debug.Log(_openWall + " credits " + clicks + " clicks");
        onCredit(clicks);
    }
}
