/*
 * On the first LateUpdate after Start, marks this RectTransform and each child's layout for
 * rebuild once; the flag is never set again, so later frames do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Rebuilder : MonoBehaviour
{
	private bool isNeedUpdate;

	private void Start()
	{
		this.isNeedUpdate = true;
	}

	private void LateUpdate()
	{
		if (this.isNeedUpdate)
		{
			this.isNeedUpdate = false;
			LayoutRebuilder.MarkLayoutForRebuild(base.transform as RectTransform);
			// GetComponentsInChildren also returns this transform itself and, by default, only
			// active children.
			foreach (Transform transform in base.GetComponentsInChildren<Transform>())
			{
				LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
			}
		}
	}

	private IEnumerator updateLayout()
	{
		yield return new WaitForSeconds(0.1f);
		LayoutRebuilder.MarkLayoutForRebuild(base.transform as RectTransform);
	}
}
