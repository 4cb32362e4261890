using System;

/// <summary>
/// The clicks left on the current egg, kept through EncryptedPlayerPrefs so they survive a restart.
/// </summary>
public class Account
{
	public static readonly int maxValue = 1000000;

	public static readonly int rateUsOffset = 5000;

	public static event Action<int> OnBalanceChange;

	private static readonly string TAG_CLICK_LEFT = "click_left";

	private static Account _instance = new Account();

	public static Account Instance
	{
		get { return _instance; }
	}

	public int getClickLeft()
	{
		return EncryptedPlayerPrefs.GetInt(TAG_CLICK_LEFT, maxValue);
	}

	/// <summary>
	/// Lowers the clicks left by amount, never below 0, and returns the new count.
	/// </summary>
	public int deductClick(int amount)
	{
		int balance = Math.Max(getClickLeft() - amount, 0);
		EncryptedPlayerPrefs.SetInt(TAG_CLICK_LEFT, balance);
		if (OnBalanceChange != null)
		{
			OnBalanceChange(balance);
		}
		return balance;
	}

	public void reset()
	{
		EncryptedPlayerPrefs.SetInt(TAG_CLICK_LEFT, maxValue);
	}
}
