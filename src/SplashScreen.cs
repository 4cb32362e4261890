/*
 * Shows _emulatorAlerts on start if the Android build properties look like an emulator, and
 * otherwise loads the main scene on the next frame. The check reads fields of android.os.Build
 * through Unity's Java bridge.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public GameObject _emulatorAlerts;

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
		// Waits one frame, then loads main in place of this scene.
		yield return null;
		SceneManager.LoadSceneAsync("main", LoadSceneMode.Single);
	}

	private bool isEmulator()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Build");
		string model = androidJavaClass.GetStatic<string>("MODEL");
		string fingerprint = androidJavaClass.GetStatic<string>("FINGERPRINT");
		string device = androidJavaClass.GetStatic<string>("DEVICE");
		string brand = androidJavaClass.GetStatic<string>("BRAND");
		string hardware = androidJavaClass.GetStatic<string>("HARDWARE");
		string serial = androidJavaClass.GetStatic<string>("SERIAL");
		androidJavaClass.Dispose();
		// Compares lower-cased values: any listed substring or prefix in model, fingerprint,
		// serial or hardware counts as an emulator.
		bool hasEmulatorMarker = model.ToLower().Contains("google_sdk") || model.ToLower().Contains("emulator") || model.ToLower().Contains("android sdk") || model.ToLower().Contains("genymotion") || model.ToLower().Contains("bluestack") || model.ToLower().Contains("generic") || fingerprint.ToLower().StartsWith("generic") || fingerprint.ToLower().Contains("vbox") || fingerprint.ToLower().Contains("leapdroid") || fingerprint.ToLower().Contains("bluestacks") || fingerprint.ToLower().StartsWith("unknown") || serial.ToLower().Contains("android") || hardware.ToLower().Contains("unknown") || hardware.ToLower().StartsWith("vbox");
		// This second test needs both brand and device to start with generic.
		bool isGenericDevice = brand.ToLower().StartsWith("generic") && device.ToLower().StartsWith("generic");
		return hasEmulatorMarker || isGenericDevice;
	}
}
