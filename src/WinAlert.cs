using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog shown when the egg breaks: the player sends the address the gift card goes to.
/// </summary>
public class WinAlert : MonoBehaviour
{
	public InputField email;

	private Action _onDone;

	public static bool IsEmail(string text)
	{
		return text != null && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	public void show(Action onDone)
	{
		_onDone = onDone;
		email.text = EncryptedPlayerPrefs.GetString(Settings.EMAIL_TAG, string.Empty);
		gameObject.SetActive(true);
	}

	public void send()
	{
		if (!IsEmail(email.text))
		{
			Toast.Instance.Show("Incorrect email adress!");
			return;
		}
		int crashed = EncryptedPlayerPrefs.GetInt(RootController.TAG_CRASHED_EGG, 0) + 1;
		EncryptedPlayerPrefs.SetInt(RootController.TAG_CRASHED_EGG, crashed);
		Analytics.Instance.eggBreak(crashed, CardRandomizer.getCardNominal());
		gameObject.SetActive(false);
		_onDone();
	}
}
