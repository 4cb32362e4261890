/*
 * Manages a rate-us prompt and button. Unless the player has broken an egg or already rated, it
 * listens to balance changes and shows a rate-us alert when the balance falls to a threshold that
 * moves lower after each prompt. Opening the store records the time; on resume, if more than ten
 * seconds have passed, the rating is taken as done and the button is hidden for good. A rating
 * that came from the alert also notifies the egg controller. Sharing and opening settings are
 * simple pass-throughs.
 */
using System;
using UnityEngine;

public class SocialController : MonoBehaviour
{
	public GameObject rateUsButton;

	private bool rated;

	public EggController _eggController;

	private readonly string TAG_HIDE_RATEUS = "hide_rateus";

	private static readonly string TAG_HIDE_RATEUS_ITERATOR = "hide_rateus_iterator";

	private int rateUsFirstStep = 10000;

	private int rateUsUsualStep = 100000;

	private int rateUsStep;

	private DateTime rateUsTime = DateTime.MinValue;

	private bool isButton = true;

	private void Start()
	{
		// Picks the 10,000 step when getClickLeft is within 10,000 of Account.maxValue, otherwise
		// the 100,000 step.
		if (Account.Instance.getClickLeft() + this.rateUsFirstStep > Account.maxValue)
		{
			this.rateUsStep = this.rateUsFirstStep;
		}
		else
		{
			this.rateUsStep = this.rateUsUsualStep;
		}
		this.rated = (EncryptedPlayerPrefs.GetInt(RootController.TAG_CRASHED_EGG, 0) > 0 || EncryptedPlayerPrefs.GetInt(this.TAG_HIDE_RATEUS, 0) == 1);
		if (this.rated)
		{
			this.rateUsButton.SetActive(false);
		}
		if (!this.rated)
		{
			Account.OnBalanceChange += this.balanceChange;
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Removing a handler that Start never added has no effect on a C# event.
	/// </summary>
	private void OnDestroy()
	{
		Account.OnBalanceChange -= this.balanceChange;
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			if (!DateTime.MinValue.Equals(this.rateUsTime))
			{
				// Being away more than ten seconds after opening the store is taken as having
				// rated.
				TimeSpan timeSpan = DateTime.Now.Subtract(this.rateUsTime);
				if (timeSpan.CompareTo(new TimeSpan(0, 0, 10)) == 1)
				{
					EncryptedPlayerPrefs.SetInt(this.TAG_HIDE_RATEUS, 1);
					this.rateUsButton.SetActive(false);
					this.rated = true;
					Account.OnBalanceChange -= this.balanceChange;
					if (!this.isButton)
					{
						this._eggController.rateUsComplete();
					}
				}
			}
			// Cleared on every resume, so a short visit needs a new store open before a later
			// return can count.
			this.rateUsTime = DateTime.MinValue;
		}
	}

	public void share()
	{
		UM_ShareUtility.ShareMedia(string.Empty, "Challenging PayPal eggs, the rules are simple! Break the egg and get PayPal Gift Card!\nDownload here - https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}

	public void balanceChange(int balance)
	{
		if (!this.rated)
		{
			// The prompt threshold sinks by rateUsStep for each stored prompt count, so later
			// prompts need a lower balance. The prompt also needs a connection.
			if (balance <= Account.maxValue - Account.rateUsOffset - this.rateUsStep * PlayerPrefs.GetInt(SocialController.TAG_HIDE_RATEUS_ITERATOR, 1) && Utils.isOnline())
			{
				AlertsController.Instance.showRateUsAlert(delegate
				{
					Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
					this.rateUsTime = DateTime.Now;
					// false marks the rating as coming from the alert, so the resume check calls
					// rateUsComplete.
					this.isButton = false;
				}, delegate
				{
				});
				// Each prompt bumps the stored count, e.g. from 1 to 2, which lowers the next
				// threshold by one more step.
				PlayerPrefs.SetInt(SocialController.TAG_HIDE_RATEUS_ITERATOR, PlayerPrefs.GetInt(SocialController.TAG_HIDE_RATEUS_ITERATOR, 1) + 1);
			}
			if (Account.Instance.getClickLeft() + this.rateUsFirstStep >= Account.maxValue)
			{
				this.rateUsStep = this.rateUsFirstStep;
			}
			else
			{
				this.rateUsStep = this.rateUsUsualStep;
			}
		}
	}

	public void rateUs()
	{
		if (Utils.isOnline())
		{
			Toast.Instance.Show("Like our app? Rate your experience!");
			Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			this.rateUsTime = DateTime.Now;
			this.isButton = true;
		}
		else
		{
			AlertsController.Instance.showNoInternetAlert();
		}
	}

	public void openSettings()
	{
		AlertsController.Instance.showSettings();
	}
}
