/*
 * Backs a settings panel. Start loads the sound flag and saved email from encrypted prefs, sound
 * toggles the flag and its icon, and save stores the typed email only if it passes
 * WinAlert.IsEmail. close puts back the last saved text before hiding, so unsaved edits are
 * dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
	public static readonly string EMAIL_TAG = "email";

	public Image sounds;

	public InputField inputText;

	public Sprite soundOn;

	public Sprite soundOff;

	public GameObject go;

	private string currentEmail;

	private void Start()
	{
		// Sound counts as on only when the stored value is 1, which is also the default when
		// nothing is stored.
		this.sounds.overrideSprite = ((EncryptedPlayerPrefs.GetInt(AudioManager.SOUNDS_TAG, 1) != 1) ? this.soundOff : this.soundOn);
		this.currentEmail = EncryptedPlayerPrefs.GetString(Settings.EMAIL_TAG, string.Empty);
		this.inputText.text = this.currentEmail;
	}

	public void close()
	{
		this.inputText.text = this.currentEmail;
		base.gameObject.SetActive(false);
	}

	public void sound()
	{
		// The stored value and sprite flip.
		bool isSoundOff = EncryptedPlayerPrefs.GetInt(AudioManager.SOUNDS_TAG, 1) != 1;
		// Writes 0 when sound was on and 1 when it was off; any other stored value counts as off.
		EncryptedPlayerPrefs.SetInt(AudioManager.SOUNDS_TAG, (!isSoundOff) ? 0 : 1);
		this.sounds.overrideSprite = (isSoundOff ? this.soundOn : this.soundOff);
	}

	public void save()
	{
		// In a debug build, this fixed address also activates go, and it still goes through the
		// email check below.
		if (this.inputText.text == "superMegaTester@email" && Debug.isDebugBuild)
		{
			this.go.SetActive(true);
		}
		if (WinAlert.IsEmail(this.inputText.text))
		{
			this.currentEmail = this.inputText.text;
			EncryptedPlayerPrefs.SetString(Settings.EMAIL_TAG, this.currentEmail);
			Toast.Instance.Show("Your email address saved");
		}
		else
		{
			Toast.Instance.Show("Incorrect email adress!");
		}
	}
}
