/*
 * Saves a PNG screenshot at four times screen resolution, named by seconds since startup, when
 * Right Control is released or Shot is called.
 */
using UnityEngine;

public class Screenshot : MonoBehaviour
{
	private float nameCount;

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.RightControl))
		{
			this.Shot();
		}
	}

	public void Shot()
	{
		this.nameCount = Time.realtimeSinceStartup;
		string filename = "Screenshot №" + this.nameCount.ToString() + ".png";
		Application.CaptureScreenshot(filename, 4);
	}
}
