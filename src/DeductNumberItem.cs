/*
 * Shows a floating "-amount" label: run sets the text, activates the object, plays its Animation
 * and starts a coroutine that moves it upward for 1.5 seconds toward a point half the screen
 * height above, then hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DeductNumberItem : MonoBehaviour
{
	public Text number;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void run(int amount)
	{
		number.text = "-" + amount;

		gameObject.SetActive(true);
		GetComponent<Animation>().Play();
		StartCoroutine(startMoving());
	}

	IEnumerator startMoving()
	{
		float time = 0;
		float speed = 1.5f;
		Vector2 target = new Vector2(transform.position.x, transform.position.y + Screen.height / 2);
		while(time < 1.5f)
		{
			time += Time.deltaTime;
			transform.Translate(Vector3.up * Time.deltaTime);
			var step = speed * Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position, target, step);
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
