using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message for about 2 s; a new message replaces the one shown.
/// </summary>
public class Toast : MonoBehaviour
{
	public Text text;

	private static Toast _instance = null;

	public static Toast Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	public void Show(string message)
	{
		Debug.Log("Toast: " + message);
		StopAllCoroutines();
		text.text = message;
		text.gameObject.SetActive(true);
		StartCoroutine(hide());
	}

	IEnumerator hide()
	{
		yield return new WaitForSeconds(2f);
		text.gameObject.SetActive(false);
	}
}
