using UnityEngine;
using UnityEngine.UI;

public class EggPies : MonoBehaviour
{
	private RectTransform _rectTransform;

	// Use this for initialization
	void Start ()
	{
		_rectTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Removes a fallen piece once it is below y = -1000, so dropped pieces do not pile up off
		// screen.
		if(_rectTransform.position.y < -1000)
		{
			Destroy(this.gameObject);
		}
	}
}
