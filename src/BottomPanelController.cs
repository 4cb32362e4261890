/*
 * Handles the bottom panel buttons, each of which checks Utils.isOnline first and shows the
 * no-internet alert when offline. The boost button plays a rewarded video when one is available;
 * otherwise it logs a None provider, shows an interstitial and grants the boost at once through
 * eggController.videoComplete. Each offerwall button logs an Open event and opens one offerwall,
 * while each offer button asks AdsController for a video from a fixed provider with an amount of
 * 500.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomPanelController : MonoBehaviour {

    /// <summary>
    /// Set in the inspector; here it is used only by the boost fallback, to start the multiplier
    /// directly.
    /// </summary>
    public EggController eggController;

	public void runVideoMultiplier()
	{
        // Logged before the online check, so a boost tap is counted even when offline.
        Analytics.Instance.addBoostClick();

        if(Utils.isOnline())
        {
            if(AdsController.Instance.isVideoAvailable())
            {
                // The amount is 0 because a Boost result is a multiplier rather than clicks;
                // EggController.videoComplete ignores the amount for Boost.
                AdsController.Instance.PlayVideoAd(AdsController.CallPoint.Boost, 0);
            }else{
                Analytics.Instance.addVideoEvent(AdsController.CallPoint.Boost, AdsController.AdProviders.None);
                AdsController.Instance.showInterstitial(AdsController.CallPoint.Boost);
                eggController.videoComplete(AdsController.CallPoint.Boost, 0, true);
            }
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
	}

    public void runSuperOfferwall()
    {
        if(Utils.isOnline())
        {
            Analytics.Instance.offerwallEvent(AdsController.CallPoint.Super, Analytics.AnalyticsValue.Open);
            AdsController.Instance.showMyOfferOfferwall();
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runCoolOfferwall()
    {
        if(Utils.isOnline())
        {
            Analytics.Instance.offerwallEvent(AdsController.CallPoint.Cool, Analytics.AnalyticsValue.Open);
            AdsController.Instance.ShowFyberOfferWall();
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runMegaOfferwall()
    {
        if(Utils.isOnline())
        {
            Analytics.Instance.offerwallEvent(AdsController.CallPoint.Mega, Analytics.AnalyticsValue.Open);
            AdsController.Instance.showNativeXOfferwall();
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runBestOffers()
    {
        if (Utils.isOnline())
        {
            // 500 is the amount passed on; EggController.videoComplete grants the amount as clicks
            // for the Best, Top, Amazing and Perfect call points.
            AdsController.Instance.ShowVideo(AdsController.CallPoint.Best, AdsController.AdProviders.AdColony, 500);
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runTopOffers()
    {
        if (Utils.isOnline())
        {
            AdsController.Instance.ShowVideo(AdsController.CallPoint.Top, AdsController.AdProviders.Applovin, 500);
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runAmazingOffers()
    {
        if (Utils.isOnline())
        {
            AdsController.Instance.ShowVideo(AdsController.CallPoint.Amazing, AdsController.AdProviders.Appnext, 500);
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void runPerfectOffers()
    {
        if (Utils.isOnline())
        {
            AdsController.Instance.ShowVideo(AdsController.CallPoint.Perfect, AdsController.AdProviders.Fyber, 500);
        }else{
            AlertsController.Instance.showNoInternetAlert();
        }
    }
}
