/*
 * On a first launch (is_first pref still 0), creates the tutorial and first-screen prefabs under
 * this transform and sets the flag; later launches turn on the banner ad instead. Every launch
 * then reschedules the daily-reminder Android notification. NotificationIds supplies the ids used
 * here and by the prize code.
 */
using System;
using UnityEngine;

public class RootController : MonoBehaviour
{
	public static readonly string TAG_CRASHED_EGG = "crashed_egg";

	private readonly string TAG_FIRST_LAUNCH = "is_first";

	public GameObject Tutorial;

	public GameObject FirstScreen;

	private void Start()
	{
		Debug.Log("TEST, RootController: " + PlayerPrefs.GetInt(this.TAG_FIRST_LAUNCH, 0));
		if (PlayerPrefs.GetInt(this.TAG_FIRST_LAUNCH, 0) == 0)
		{
			GameObject tutorial = UnityEngine.Object.Instantiate(this.Tutorial);
			tutorial.transform.SetParent(base.transform);
			// A zero offsetMax puts the tutorial's upper-right corner on its anchor.
			tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
			tutorial.transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject firstScreen = UnityEngine.Object.Instantiate(this.FirstScreen);
			firstScreen.transform.SetParent(base.transform);
			firstScreen.GetComponent<RectTransform>().localPosition = new Vector2(0f, 0f);
			firstScreen.transform.localScale = new Vector3(1f, 1f, 1f);
			PlayerPrefs.SetInt(this.TAG_FIRST_LAUNCH, 1);
		}
		else
		{
			AdsController.Instance.enableBannerAd();
		}
		this.resetNotification();
	}

	private void Update()
	{
	}

	private void resetNotification()
	{
		// Cancelling first replaces the reminder scheduled on an earlier launch.
		Area730.Notifications.AndroidNotifications.cancelNotification((int)NotificationIds.Daily);
		string titleText = "Make Money";
		string contentText = "Don't miss the chance to break an egg today!";
		TimeSpan interval = new TimeSpan(48, 0, 0);
		// Aims at tomorrow around 13:00 but keeps the current minutes: at 20:40, one day ahead
		// minus 7 hours gives tomorrow 13:40, a delay of about 17 hours, and the reminder then
		// repeats every 48 hours.
		TimeSpan delay = DateTime.Now.AddDays(1.0).AddHours(13 - DateTime.Now.Hour).Subtract(DateTime.Now);
		Area730.Notifications.NotificationBuilder builder = new Area730.Notifications.NotificationBuilder((int)NotificationIds.Daily, titleText, contentText);
		builder.setTicker(titleText).setLargeIcon("icon_paypal").setSmallIcon("notification_icon").setDefaults(1).setDelay(delay).setInterval(interval).setRepeating(true).setAutoCancel(true);
		Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
	}

	/// <summary>
	/// Notification ids: 1 for the prize, 2 for the daily reminder.
	/// </summary>
	public enum NotificationIds
	{
		Prize = 1,
		Daily
	}
}
