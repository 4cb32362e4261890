/*
 * Keeps one persistent analytics component that turns game events into AppMetrica reports. On
 * first start it stores the install moment in EncryptedPlayerPrefs, and eggBreak later reads it
 * back to tag each break event with the day number since install. Every report builds a new
 * string-to-object dictionary, usually keyed by an enum member name, and sends it under a fixed
 * event name through AppMetrica.Instance. Callers reach it through the static Instance, which is
 * null until Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake only; later copies remove their own component, so Instance keeps
    /// pointing at the first one.
    /// </summary>
    private static Analytics _instance = null;
    private readonly string TAG_INSTALL_TIME = "install_time";

    public static Analytics Instance
    {
        get {return _instance;}
    }

    /// <summary>
    /// Members are sent by name through Enum.GetName, so renaming one changes the string that
    /// appears in reports.
    /// </summary>
    public enum AnalyticsValue
    {
        Click,
        Impression,
        Day,
        Number,
        Type,
        Open,
        Complete,
        True,
        False,
        None
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Keeps the object alive across SceneManager.LoadScene calls, so Instance stays valid
            // after the main scene is reloaded.
            DontDestroyOnLoad(_instance);
        }else{
            Destroy(this);
        }
    }

    void Start ()
    {
        // The null default marks a missing key; only then is the install moment written, so later
        // launches keep the first value.
        string installTime = EncryptedPlayerPrefs.GetString(TAG_INSTALL_TIME, null);
        if(installTime == null)
        {
            // Stored as DateTime.ToBinary written in decimal, the format that eggBreak parses back
            // with Convert.ToInt64 and DateTime.FromBinary.
            EncryptedPlayerPrefs.SetString(TAG_INSTALL_TIME, DateTime.Now.ToBinary().ToString());
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void addGiftClick()
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("Click", "Count");
        AppMetrica.Instance.ReportEvent("Gift", eventParams);
    }

    public void addRibbonEvent(AnalyticsValue type)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        // The key is the enum name and the value is the constant Count, for example Click gives
        // {Click: Count}.
        eventParams.Add(Enum.GetName(typeof(AnalyticsValue), type), "Count");

        AppMetrica.Instance.ReportEvent("Ribbon", eventParams);
    }

    public void addBoostClick()
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("Click", "Count");
        AppMetrica.Instance.ReportEvent("Boost", eventParams);
    }

    public void eggBreak(int amount, string cardType)
    {
        string installTimeStr = EncryptedPlayerPrefs.GetString(TAG_INSTALL_TIME, null);
        if (installTimeStr != null) {
            DateTime installTime = DateTime.FromBinary(Convert.ToInt64(installTimeStr));
            TimeSpan delta = DateTime.Now.Subtract(installTime);
            
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            eventParams.Add("Number", "Number_" + amount);
            // Days counts whole elapsed days, plus one so the install day reports Day_1; for
            // example, 30 hours after install gives Day_2.
            eventParams.Add("Day", "Day_" + (delta.Days + 1));
            eventParams.Add("Type", "Reward_" + cardType);
            AppMetrica.Instance.ReportEvent("BreakEgg", eventParams);
        }else{
            // Reached when no install time has been stored yet; no event is sent in that case.
            Debug.LogError("Invalid install time data (Analytics)");
        }
    }

    public void addVideoEvent(AdsController.CallPoint source, AdsController.AdProviders provider)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        // The key is the call point name and the value is the provider name, for example Boost
        // with None when no video was available.
        eventParams.Add(Enum.GetName(typeof(AdsController.CallPoint), source), Enum.GetName(typeof(AdsController.AdProviders), provider));
        AppMetrica.Instance.ReportEvent("Video", eventParams);
    }

    public void addInterstitialEvent(AdsController.CallPoint source, AnalyticsValue value)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add(Enum.GetName(typeof(AdsController.CallPoint), source), Enum.GetName(typeof(AnalyticsValue), value));
        AppMetrica.Instance.ReportEvent("Interstitial", eventParams);
    }

    public void doublingUsed(AnalyticsValue value)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("Active", Enum.GetName(typeof(AnalyticsValue), value));
        AppMetrica.Instance.ReportEvent("Doubling", eventParams);
    }

    public void offerwallEvent(AdsController.CallPoint point, AnalyticsValue value)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add(Enum.GetName(typeof(AdsController.CallPoint), point), Enum.GetName(typeof(AnalyticsValue), value));
        AppMetrica.Instance.ReportEvent("OfferWall", eventParams);
    }
}
