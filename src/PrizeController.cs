/*
 * Gives a recurring prize every four hours. The next prize time is kept in an encrypted pref and
 * checked on Start and on resume, and every five seconds by a checker that only a resume starts;
 * givePrize fires once that time has passed. On pause a repeating Android notification is
 * scheduled for the next prize time, and resume cancels it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PrizeController : MonoBehaviour
{
	public UnityEvent givePrize;

	private DateTime _prizeTime;

	private readonly string TAG_PRIZE_TIME = "prz_time";

	private readonly int PRIZE_DELAY_HOUR = 4;

	private void Start()
	{
		this.readTime();
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			// Removes the pending prize notification while the game is in front, before rereading
			// and checking the time.
			Area730.Notifications.AndroidNotifications.cancelNotification((int)RootController.NotificationIds.Prize);
			this.readTime();
			base.StartCoroutine(this.prizeChecker());
			return;
		}
		this.setupNotification();
		base.StopAllCoroutines();
	}

	private void readTime()
	{
		if (EncryptedPlayerPrefs.HasKey(this.TAG_PRIZE_TIME))
		{
			this._prizeTime = DateTime.FromBinary(Convert.ToInt64(EncryptedPlayerPrefs.GetString(this.TAG_PRIZE_TIME, string.Empty)));
			this.checkPrize();
		}
		else
		{
			// First run with no stored time: the first prize comes four hours after this launch,
			// not at once.
			this._prizeTime = DateTime.Now.AddHours(this.PRIZE_DELAY_HOUR);
			EncryptedPlayerPrefs.SetString(this.TAG_PRIZE_TIME, this._prizeTime.ToBinary().ToString());
		}
	}

	private IEnumerator prizeChecker()
	{
		for (;;)
		{
			yield return new WaitForSeconds(5f);
			this.checkPrize();
		}
	}

	private void checkPrize()
	{
		if (DateTime.Now.CompareTo(this._prizeTime) >= 0)
		{
			if (this.givePrize != null)
			{
				this.givePrize.Invoke();
			}
			// Advances in 4-hour steps until past now, so several missed periods give only one
			// prize; e.g. due at 08:00 with now 17:30, it moves 08:00 → 12:00 → 16:00 → 20:00.
			while (DateTime.Now.CompareTo(this._prizeTime) > 0)
			{
				this._prizeTime = this._prizeTime.AddHours(this.PRIZE_DELAY_HOUR);
			}
			EncryptedPlayerPrefs.SetString(this.TAG_PRIZE_TIME, this._prizeTime.ToBinary().ToString());
		}
	}

	private void setupNotification()
	{
		string titleText = "Make Money";
		string contentText = "You can pick up a gift now!";
		TimeSpan interval = new TimeSpan(this.PRIZE_DELAY_HOUR, 0, 0);
		// The delay runs from now to the stored prize time, and after that the notification
		// repeats every four hours.
		TimeSpan delay = this._prizeTime.Subtract(DateTime.Now);
		Debug.Log("setupNotification delay: " + delay.TotalMinutes);
		Area730.Notifications.NotificationBuilder builder = new Area730.Notifications.NotificationBuilder((int)RootController.NotificationIds.Prize, titleText, contentText);
		builder.setTicker(titleText).setLargeIcon("icon_paypal").setSmallIcon("notification_icon").setDefaults(1).setDelay(delay).setInterval(interval).setRepeating(true).setAutoCancel(true);
		Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
	}
}
