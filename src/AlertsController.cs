/*
 * Holds the game's dialogs and the actions that their buttons run. A show method stores the
 * caller's callbacks and activates the dialog. The matching button handler hides the dialog and
 * invokes the stored callback, so a show has to come before its handler. Instance is the
 * controller that was awoken last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game's dialogs. A show method activates its dialog, and the dialog's buttons call the
/// handlers below, which hide it and run the caller's action.
/// </summary>
public class AlertsController : MonoBehaviour
{
	public GameObject noInternetAlert;
	public GameObject rateUsAlert;
	public GameObject rewardAlert;
	public Text rewardText;
	public GameObject prizeAlert;
	public GameObject settings;
	public WinAlert winAlert;

	/// <summary>
	/// Callbacks stay stored until the next show of the same dialog replaces them. A handler that
	/// runs before any show finds null and throws.
	/// </summary>
	private Action _onRate;
	private Action _onLater;
	private Action _onTake;
	private Action _onDouble;
	private Action _onTakePrize;

	private static AlertsController _instance = null;

	public static AlertsController Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	public void showNoInternetAlert()
	{
		noInternetAlert.SetActive(true);
	}

	public void closeNoInternetAlert()
	{
		noInternetAlert.SetActive(false);
	}

	public void showRateUsAlert(Action onRate, Action onLater)
	{
		_onRate = onRate;
		_onLater = onLater;
		rateUsAlert.SetActive(true);
	}

	public void rate()
	{
		rateUsAlert.SetActive(false);
		// Hiding before the callback lets the callback reopen the same dialog without being
		// undone.
		_onRate();
	}

	public void later()
	{
		rateUsAlert.SetActive(false);
		_onLater();
	}

	public void showSettings()
	{
		settings.SetActive(true);
	}

	public void showWinAlert(Action onDone)
	{
		winAlert.show(onDone);
	}

	public void showRewardAlert(AdsController.AdType type, int clicks, Action onTake, Action onDouble)
	{
		_onTake = onTake;
		_onDouble = onDouble;
		// Example: type MyOffers with 300 clicks gives "You've earned 300 clicks on MyOffers!".
		rewardText.text = "You've earned " + clicks + " clicks on " + type + "!";
		rewardAlert.SetActive(true);
		AudioManager.Instance.playTaskComplete();
	}

	public void take()
	{
		rewardAlert.SetActive(false);
		_onTake();
	}

	public void doubleReward()
	{
		rewardAlert.SetActive(false);
		_onDouble();
	}

	public void showPrizeAlert(Action onTake)
	{
		_onTakePrize = onTake;
		prizeAlert.SetActive(true);
		AudioManager.Instance.playGotPrize();
	}

	public void takePrize()
	{
		prizeAlert.SetActive(false);
		_onTakePrize();
	}
}
