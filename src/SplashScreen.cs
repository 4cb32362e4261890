using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public GameObject _emulatorAlerts;

	public SplashScreen()
	{
	}

	/// <summary>
	/// On an emulator the alert is shown and the main scene is never loaded from here.
	/// </summary>
	private void Start()
	{
		if (this.isEmulator())
		{
			this._emulatorAlerts.SetActive(true);
		}
		else
		{
			base.StartCoroutine(this.close());
		}
	}

	private void Update()
	{
	}

	public IEnumerator close()
	{
		// Waits one frame so the splash is drawn before the scene load starts.
		yield return null;
		SceneManager.LoadSceneAsync("main", LoadSceneMode.Single);
		yield break;
	}

	private bool isEmulator()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Build");
		string @static = androidJavaClass.GetStatic<string>("MODEL");
		string static2 = androidJavaClass.GetStatic<string>("FINGERPRINT");
		string static3 = androidJavaClass.GetStatic<string>("DEVICE");
		string static4 = androidJavaClass.GetStatic<string>("BRAND");
		string static5 = androidJavaClass.GetStatic<string>("HARDWARE");
		string static6 = androidJavaClass.GetStatic<string>("SERIAL");
		androidJavaClass.Dispose();
		// Any single marker in the model, fingerprint, serial or hardware counts. Brand and device
		// count only when both start with "generic". All checks are lowercased.
		bool flag = @static.ToLower().Contains("google_sdk") || @static.ToLower().Contains("emulator") || @static.ToLower().Contains("android sdk") || @static.ToLower().Contains("genymotion") || @static.ToLower().Contains("bluestack") || @static.ToLower().Contains("generic") || static2.ToLower().StartsWith("generic") || static2.ToLower().Contains("vbox") || static2.ToLower().Contains("leapdroid") || static2.ToLower().Contains("bluestacks") || static2.ToLower().StartsWith("unknown") || static6.ToLower().Contains("android") || static5.ToLower().Contains("unknown") || static5.ToLower().StartsWith("vbox");
		bool flag2 = static4.ToLower().StartsWith("generic") && static3.ToLower().StartsWith("generic");
		return flag || flag2;
	}
}
