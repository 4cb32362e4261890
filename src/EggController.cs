/*
 * Runs the egg-tapping screen. Each press takes clicks from Account's remaining count, scaled by
 * the multiplier, then updates the counter, spawns the deducted number and plays a sound.
 * updateEggUI drops any egg piece whose crash count is above the remaining clicks and, at zero,
 * shows the win alert, whose callback resets the account and reloads the main scene. Rewards from
 * ads, offerwalls, rate-us and the prize alert also go through Account.deductClick, lowering the
 * remaining count, followed by setCount and updateEggUI. Ad results arrive through static
 * AdsController events, subscribed only while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

public class EggController : MonoBehaviour
{
	public static readonly int PERIODICAL_VIDEO_REWARD = 500;

    private Animator animator;
    private Vector3 touchPosWorld;

    public CounterController _counterController;
	public MultiplierController _multiplierController;
	public NuberSpawner numberSpawner;

	public Image[] _eggPieses;
	/// <summary>
	/// Paired by index with _eggPieses: piece i falls once the remaining clicks drop below
	/// _crashCounts[i].
	/// </summary>
	public int[] _crashCounts;

    private bool _isPressed;
	private bool isComplete = false;

	/// <summary>
	/// Offerwall rewards at or above this amount are applied directly, without the choice to double
	/// them.
	/// </summary>
	private readonly int MAX_DOUBLE_CLICKS = 50000;

	private int deductClickCount = 1;
	private readonly int GIFT_AMOUNT = 500;

	private static Action bg;

	public int DeductClickCount
	{
		get { return deductClickCount; }
		// Writes are ignored outside debug builds, so release builds deduct 1 per tap times the
		// multiplier.
		set
		{
			if (Debug.isDebugBuild)
			{
				deductClickCount = value;
			}
		}
	}

	void OnEnable()
	{
		// Removed again in OnDisable, so a disabled or destroyed controller gets no static event
		// callbacks.
		AdsController.offersComplete += offersComplete;
		AdsController.videoViewed += videoComplete;

	}

	void OnDisable()
	{
		AdsController.offersComplete -= offersComplete;
		AdsController.videoViewed -= videoComplete;
	}

	void Start ()
	{
		Input.multiTouchEnabled = false;
        animator = GetComponent<Animator>();

		for(int i = 0; i < _crashCounts.Length; i++)
		{
			// Pieces that should already be gone are hidden without physics at start, so a
			// reloaded scene matches the saved count; updateEggUI skips disabled pieces.
			if (_crashCounts[i] > Account.Instance.getClickLeft() && _eggPieses[i].enabled)
			{
				_eggPieses[i].enabled = false;
			}
		}

		updateEggUI();

	}

        // Update is called once per frame
	void Update () {
	}

    public void up()
    {
        if (_isPressed)
        {
            _isPressed = false;
            animator.SetTrigger("touch_up");
        }
    }

    public void down()
    {
        // The pressed flag allows one deduction per press until up clears it.
        if (!_isPressed)
        {
            _isPressed = true;

            animator.SetTrigger("touch_down");

			// For example, a multiplier of 2 takes 2 clicks per tap with the default count of 1.
			int deduct = deductClickCount * _multiplierController.Multiplier;

            _counterController.setCount(Account.Instance.deductClick(deduct));

            updateEggUI();
			numberSpawner.spawn(deduct);

			if (_multiplierController.Multiplier == 1)
			{
				AudioManager.Instance.playClickNormal();
			}
			else
			{
				AudioManager.Instance.playClickBoost();
			}

        }
    }

	private void updateEggUI()
	{
		if (!isComplete)
		{
			for (int i = 0; i < _crashCounts.Length; i++)
			{
				if (_crashCounts[i] > Account.Instance.getClickLeft() && _eggPieses[i] != null && _eggPieses[i].enabled)
				{
					Rigidbody2D rb = _eggPieses[i].GetComponent<Rigidbody2D>();
					// Zero gravity marks a piece still in place; setting gravity to 300 drops it
					// and keeps it from being launched again on later calls.
					if (rb.gravityScale == 0f)
					{
						rb.gravityScale = 300f;
						rb.AddForce(new Vector2(UnityEngine.Random.Range(-200000, 200000), 450000));
						rb.angularVelocity = -150;

						AudioManager.Instance.playCrashPiece();
					}
				}
			}

			if(Account.Instance.getClickLeft() == 0)
			{
				// Set before the alert, so later updateEggUI calls, for example from rewards that
				// arrive afterwards, do nothing.
				isComplete = true;
				_multiplierController.cancel();
                AlertsController.Instance.showWinAlert(() => {
                    Account.Instance.reset();
                    SceneManager.LoadScene("main");
                });
				AudioManager.Instance.playCrashFinal();
			}
		}
	}

	public void test()
	{
		videoComplete(AdsController.CallPoint.Boost, 100, true);
	}

	public void rateUsComplete()
	{
        int clickToAdd = 10000;
		Toast.Instance.Show("You've got " + clickToAdd + " clicks!");
		int from = Account.Instance.getClickLeft();
		int to = Account.Instance.deductClick(clickToAdd);
		_counterController.setCount(to);
		updateEggUI();
	}

	public void openPeriodicalVideo()
	{
		Analytics.Instance.addRibbonEvent(Analytics.AnalyticsValue.Click);
		AdsController.Instance.PlayVideoAd(AdsController.CallPoint.Ribbon, EggController.PERIODICAL_VIDEO_REWARD);
	}

	public void offersComplete(AdsController.AdType type, int clicks)
	{
		switch(type)
		{
			case AdsController.AdType.MyOffers:
			case AdsController.AdType.NativeX:
			case AdsController.AdType.Fyber:
				// Below MAX_DOUBLE_CLICKS the player chooses: the first callback takes the clicks
				// as they are, and the second plays a Doubling video whose result comes back
				// through videoComplete with the same amount.
				if(clicks < MAX_DOUBLE_CLICKS)
				{
					AlertsController.Instance.showRewardAlert(type, clicks, () =>
					{
						Analytics.Instance.doublingUsed(Analytics.AnalyticsValue.False);
						Analytics.Instance.addVideoEvent(AdsController.CallPoint.Doubling, AdsController.AdProviders.None);
						Toast.Instance.Show("You've got " + clicks + " clicks!");
						_counterController.setCount(Account.Instance.deductClick(clicks));
						updateEggUI();
					}, () =>
					{
						Analytics.Instance.doublingUsed(Analytics.AnalyticsValue.True);
						AdsController.Instance.PlayVideoAd(AdsController.CallPoint.Doubling, clicks);
					});
				}else{
					_counterController.setCount(Account.Instance.deductClick(clicks));
					updateEggUI();
				}

				break;
		}
	}

	public void videoComplete(AdsController.CallPoint type, int amount, bool complete)
	{
		switch(type)
		{
			case AdsController.CallPoint.Doubling:
				if(complete)
				{
					// Doubled only when the video completed; an incomplete Doubling video still
					// grants the original amount.
					amount = amount * 2;
				}

				Toast.Instance.Show("You've got " + amount + " clicks!");
				_counterController.setCount(Account.Instance.deductClick(amount));
				updateEggUI();
				break;
			
			case AdsController.CallPoint.Gift:
			case AdsController.CallPoint.Top:
			case AdsController.CallPoint.Best:
			case AdsController.CallPoint.Amazing:
			case AdsController.CallPoint.Perfect:
				Toast.Instance.Show("You've got " + amount + " clicks!");
				_counterController.setCount(Account.Instance.deductClick(amount));
				updateEggUI();
				break;

			// The amount is ignored here; a Boost result only starts the multiplier.
			case AdsController.CallPoint.Boost:
				_multiplierController.startMultiplier();
				AudioManager.Instance.playStartBoost();
				break;
				
			case AdsController.CallPoint.Ribbon:
				// An unfinished Ribbon video grants nothing and shows no interstitial.
				if(complete)
				{
					Toast.Instance.Show("You've got " + amount + " clicks!");
					_counterController.setCount(Account.Instance.deductClick(amount));
					updateEggUI();
					StartCoroutine(showInterstitial(AdsController.CallPoint.Ribbon, 2f));
				}
				break;
		}
	}

	public void givePrize()
	{
		AlertsController.Instance.showPrizeAlert(() =>{
			Toast.Instance.Show("You've got " + GIFT_AMOUNT + " clicks!");
			_counterController.setCount(Account.Instance.deductClick(GIFT_AMOUNT));
			updateEggUI();
			StartCoroutine(showInterstitial(AdsController.CallPoint.Gift, 2f));
			Analytics.Instance.addGiftClick();
		});
	}
	
	/// <summary>
	/// Delays the interstitial by the given number of seconds after the reward has been applied and
	/// the toast shown.
	/// </summary>
	IEnumerator showInterstitial(AdsController.CallPoint point, float delay)
	{
		yield return new WaitForSeconds(delay);
		AdsController.Instance.showInterstitial(point);
	}
}
