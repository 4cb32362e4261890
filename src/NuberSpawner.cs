/*
 * Keeps a pool of DeductNumberItem instances under this transform. Ten inactive ones are made at
 * Start. spawn reuses the first inactive item, or makes a new one if all are active, places it at
 * a random point in the middle of the screen, and calls run with the amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NuberSpawner : MonoBehaviour
{
	public DeductNumberItem prefab;

	private List<DeductNumberItem> _items = new List<DeductNumberItem>();

	private void Start()
	{
		this.CreateNumbers(10);
	}

	private void Update()
	{
	}

	public void spawn(int amount)
	{
		DeductNumberItem number = this.GetNumber();
		// Random pixel point within 20–80% of width and 33–66% of height; e.g. on 1080×1920, x is
		// 216..863 and y is 633..1266, because the int Range excludes its max.
		Vector3 position = new Vector2(UnityEngine.Random.Range((int)(Screen.width * 0.2f), (int)(Screen.width * 0.8f)), UnityEngine.Random.Range((int)(Screen.height * 0.33f), (int)(Screen.height * 0.66f)));
		number.transform.position = position;
		number.run(amount);
	}

	private void CreateNumbers(int count)
	{
		for (int i = 0; i < count; i++)
		{
			this.CreateNumber();
		}
	}

	private DeductNumberItem CreateNumber()
	{
		DeductNumberItem deductNumberItem = UnityEngine.Object.Instantiate(this.prefab);
		deductNumberItem.transform.SetParent(base.transform, false);
		deductNumberItem.transform.gameObject.SetActive(false);
		this._items.Add(deductNumberItem);
		return deductNumberItem;
	}

	private DeductNumberItem GetNumber()
	{
		// An item counts as free once it is inactive; the pool grows without limit when none is
		// free.
		DeductNumberItem deductNumberItem = this._items.Find(o => !o.gameObject.activeInHierarchy);
		if (deductNumberItem == null)
		{
			deductNumberItem = this.CreateNumber();
		}
		return deductNumberItem;
	}
}
