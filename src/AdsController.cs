/*
 * Connects the game to AdNetworks by provider name and turns the networks' callbacks into the
 * static events. Awake keeps the first instance as Instance and carries it through scene loads,
 * while later copies destroy themselves. A video goes to the first provider that reports ready.
 * When a video ends, the callback stamps LastVideoTime, logs analytics and raises videoViewed with
 * the caller's point and amount. Offerwalls raise offersComplete with the credited clicks.
 */
using System;
using UnityEngine;

/// <summary>
/// Persistent singleton between the scripts and the ad networks. Rewards come back through the
/// static events videoViewed and offersComplete.
/// </summary>
public class AdsController : MonoBehaviour
{
	public enum CallPoint
	{
		Boost,
		Super,
		Cool,
		Mega,
		Best,
		Top,
		Amazing,
		Perfect,
		Doubling,
		Gift,
		Ribbon
	}

	public enum AdProviders
	{
		None,
		AdColony,
		Applovin,
		Appnext,
		Fyber
	}

	public enum AdType
	{
		MyOffers,
		NativeX,
		Fyber
	}

	public static event Action<CallPoint, int, bool> videoViewed;

	public static event Action<AdType, int> offersComplete;

	private static AdsController _instance = null;

	public static AdsController Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// DateTime.MinValue until a video has been watched.
	/// </summary>
	public DateTime LastVideoTime { get; private set; } = DateTime.MinValue;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(_instance);
		}else{
			Destroy(this);
		}
	}

	private AdProviders readyProvider()
	{
		// The loop relies on AdColony through Fyber being contiguous in the enum, and it leaves
		// out None. A provider added after Fyber would need the upper bound changed.
		for (AdProviders provider = AdProviders.AdColony; provider <= AdProviders.Fyber; provider++)
		{
			if (AdNetworks.isVideoReady(provider.ToString())) return provider;
		}
		return AdProviders.None;
	}

	public bool isVideoAvailable()
	{
		return readyProvider() != AdProviders.None;
	}

	public void PlayVideoAd(CallPoint point, int amount)
	{
		// With no video ready, ShowVideo gets AdProviders.None, and the network is asked for
		// "None".
		ShowVideo(point, readyProvider(), amount);
	}

	public void ShowVideo(CallPoint point, AdProviders provider, int amount)
	{
		AdNetworks.showVideo(provider.ToString(), complete =>
		{
			// The time is stamped whether or not the video ended complete.
			LastVideoTime = DateTime.Now;
			Analytics.Instance.addVideoEvent(point, provider);
			if (videoViewed != null)
			{
				videoViewed(point, amount, complete);
			}
		});
	}

	public void showInterstitial(CallPoint point)
	{
		// Interstitials and banners always go to Applovin, whatever the caller's point.
		AdNetworks.showInterstitial(AdProviders.Applovin.ToString());
		Analytics.Instance.addInterstitialEvent(point, Analytics.AnalyticsValue.Impression);
	}

	public void enableBannerAd()
	{
		AdNetworks.showBanner(AdProviders.Applovin.ToString());
	}

	public void showMyOfferOfferwall()
	{
		// Each wall reports a fixed call point to analytics: MyOffers as Super, Fyber as Cool and
		// NativeX as Mega.
		showOfferwall(AdType.MyOffers, CallPoint.Super);
	}

	public void ShowFyberOfferWall()
	{
		showOfferwall(AdType.Fyber, CallPoint.Cool);
	}

	public void showNativeXOfferwall()
	{
		showOfferwall(AdType.NativeX, CallPoint.Mega);
	}

	private void showOfferwall(AdType type, CallPoint point)
	{
		AdNetworks.showOfferwall(type.ToString(), clicks =>
		{
			Analytics.Instance.offerwallEvent(point, Analytics.AnalyticsValue.Complete);
			if (offersComplete != null)
			{
				offersComplete(type, clicks);
			}
		});
	}
}
