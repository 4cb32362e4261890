/*
 * Runs a timed click boost. startMultiplier raises Multiplier to 3 and stores an end time 300
 * seconds ahead under an encrypted pref. The startCounter coroutine ticks once a second and drops
 * the multiplier back to 1 once fewer than 240 seconds remain, so the boost covers the first 60
 * seconds. The video button stays disabled and shows a countdown until the end time passes. Start
 * and resume reload the stored end time so state survives restarts and pauses, and cancel writes a
 * time a day in the past to end both at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MultiplierController : MonoBehaviour
{
	public Button _buttonVideo;

	public Text _buttonText;

	public Animation _eggX2Label;

	/// <summary>
	/// End of the whole 300-second cooldown, not of the boost; the boost is the stretch in which
	/// more than 240 seconds remain.
	/// </summary>
	private DateTime _multiplierTime;

	private readonly string TAG_MULTIPLIER_TIME = "mtpl_time";

	private readonly int _videoDisableSec = 300;

	private readonly int _multiplierDurationSec = 60;

	private readonly string _defaultButtonText = "Boost\nClicks";

	private int currentMultiplier = 1;

	private readonly int onMultiplier = 3;

	public int Multiplier
	{
		get
		{
			return this.currentMultiplier;
		}
	}

	private void Start()
	{
		if (EncryptedPlayerPrefs.HasKey(this.TAG_MULTIPLIER_TIME))
		{
			// A stored end time still in the future keeps the button disabled, and the x3 returns
			// only while more than 240 seconds (300 − 60) remain; e.g. a boost started 30 s ago
			// leaves 270 s, so it is restored.
			this._multiplierTime = DateTime.FromBinary(Convert.ToInt64(EncryptedPlayerPrefs.GetString(this.TAG_MULTIPLIER_TIME, string.Empty)));
			if (DateTime.Now.CompareTo(this._multiplierTime) < 0)
			{
				this._buttonVideo.interactable = false;
				if (this._multiplierTime.Subtract(DateTime.Now).TotalSeconds > this._videoDisableSec - this._multiplierDurationSec)
				{
					this.currentMultiplier = this.onMultiplier;
					this._eggX2Label.Play("x2show");
				}
			}
		}
		// Started even with no stored or an expired time; the loop then exits at once and only
		// resets the button text and state.
		base.StartCoroutine(this.startCounter());
	}

	private void Update()
	{
	}

	private void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			// Stopping the counter leaves the stored end time as the only state, and resume
			// rebuilds everything from it.
			base.StopAllCoroutines();
			return;
		}
		if (EncryptedPlayerPrefs.HasKey(this.TAG_MULTIPLIER_TIME))
		{
			this._multiplierTime = DateTime.FromBinary(Convert.ToInt64(EncryptedPlayerPrefs.GetString(this.TAG_MULTIPLIER_TIME, string.Empty)));
			if (DateTime.Now.CompareTo(this._multiplierTime) < 0)
			{
				this._buttonVideo.interactable = false;
				if (this._multiplierTime.Subtract(DateTime.Now).TotalSeconds > this._videoDisableSec - this._multiplierDurationSec)
				{
					this.currentMultiplier = this.onMultiplier;
					this._eggX2Label.Play("x2show");
				}
			}
		}
		base.StartCoroutine(this.startCounter());
	}

	public void startMultiplier()
	{
		this._buttonVideo.interactable = false;
		this.currentMultiplier = this.onMultiplier;
		this._eggX2Label.Play("x2show");
		// Kept as DateTime binary text so Start and resume can read it back with FromBinary.
		this._multiplierTime = DateTime.Now.AddSeconds(this._videoDisableSec);
		EncryptedPlayerPrefs.SetString(this.TAG_MULTIPLIER_TIME, this._multiplierTime.ToBinary().ToString());
		base.StartCoroutine(this.startCounter());
	}

	public void cancel()
	{
		// A time a day in the past ends any running counter loop on its next check and makes
		// restored state inactive.
		this._multiplierTime = DateTime.Now.AddDays(-1.0);
		EncryptedPlayerPrefs.SetString(this.TAG_MULTIPLIER_TIME, this._multiplierTime.ToBinary().ToString());
		this._buttonVideo.interactable = true;
		this._buttonText.text = this._defaultButtonText;
		if (this.currentMultiplier == this.onMultiplier)
		{
			this._eggX2Label.Play("x2hide");
			this.currentMultiplier = 1;
		}
	}

	private IEnumerator startCounter()
	{
		string sec = string.Empty;
		while (DateTime.Now.CompareTo(this._multiplierTime) < 0)
		{
			TimeSpan diff = this._multiplierTime.Subtract(DateTime.Now);
			// Ends the boost once remaining time falls below 240 seconds, which is 60 seconds
			// after it began.
			if (this.currentMultiplier == this.onMultiplier && diff.TotalSeconds < this._videoDisableSec - this._multiplierDurationSec)
			{
				this._eggX2Label.Play("x2hide");
				this.currentMultiplier = 1;
			}
			// Pads seconds to two digits, while minutes stay single-digit within a 300-second
			// cooldown, so a fixed leading 0 is enough; e.g. 245 s left shows 04:05.
			if (diff.Seconds < 10)
			{
				sec = "0";
			}
			else
			{
				sec = string.Empty;
			}
			sec = sec + diff.Seconds;
			this._buttonText.text = "0" + diff.Minutes + ":" + sec;
			yield return new WaitForSeconds(1f);
		}
		// Cooldown over: re-enable the button, restore its text, and drop the boost if it is still
		// on.
		this._buttonVideo.interactable = true;
		this._buttonText.text = this._defaultButtonText;
		if (this.currentMultiplier == this.onMultiplier)
		{
			this._eggX2Label.Play("x2hide");
			this.currentMultiplier = 1;
		}
	}
}
