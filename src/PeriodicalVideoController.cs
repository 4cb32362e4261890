/*
 * Sets an Animator bool named activated once a second to show or hide a video offer. Before any
 * video has played it shows 45 seconds after Start; afterwards it shows 45 seconds after
 * AdsController's last video time, and in both cases only while a video is available. Each change
 * from hidden to shown logs a ribbon impression and plays a sound.
 */
using System;
using System.Collections;
using UnityEngine;

public class PeriodicalVideoController : MonoBehaviour
{
	private DateTime _startDate;

	private Animator _animator;

	private Coroutine _coroutine;

	private readonly TimeSpan startDelay = new TimeSpan(0, 0, 45);

	private readonly TimeSpan afterVideoDelay = new TimeSpan(0, 0, 45);

	private void Start()
	{
		this._startDate = DateTime.Now;
		this._animator = base.GetComponent<Animator>();
		this._coroutine = base.StartCoroutine(this.updateButtonState());
	}

	private void OnApplicationPause(bool pause)
	{
		base.StopAllCoroutines();
		if (!pause)
		{
			base.StartCoroutine(this.updateButtonState());
		}
	}

	private void Destroy()
	{
	}

	private IEnumerator updateButtonState()
	{
		bool isShowing = false;
		for (;;)
		{
			// A LastVideoTime equal to MinValue is treated as no video yet, so the delay counts
			// from Start.
			if (AdsController.Instance.LastVideoTime == DateTime.MinValue)
			{
				// CompareTo returns 1 only when the elapsed time is strictly longer than the
				// delay, so at exactly 45 s the offer stays hidden.
				if (DateTime.Now.Subtract(this._startDate).CompareTo(this.startDelay) == 1 && AdsController.Instance.isVideoAvailable())
				{
					isShowing = true;
				}
				else
				{
					isShowing = false;
				}
			}
			else if (DateTime.Now.Subtract(AdsController.Instance.LastVideoTime).CompareTo(this.afterVideoDelay) == 1 && AdsController.Instance.isVideoAvailable())
			{
				isShowing = true;
			}
			else
			{
				isShowing = false;
			}
			if (this._animator != null)
			{
				// Checking the current bool before setting it makes the impression and sound fire
				// once per show, not every second.
				if (isShowing && !this._animator.GetBool("activated"))
				{
					Analytics.Instance.addRibbonEvent(Analytics.AnalyticsValue.Impression);
					AudioManager.Instance.playShowVideoOffer();
				}
				this._animator.SetBool("activated", isShowing);
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
