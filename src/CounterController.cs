/*
 * Shows a number on a row of CounterItem digits, with items[0] as the ones place, and supplies
 * each digit's top and bottom half sprites from numberSprites. setCount either sets every digit
 * directly or, for a drop of more than 50, starts a coroutine that counts down in 15 steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CounterController : MonoBehaviour
{

	public CounterItem[] items;
	public Sprite[] numberSprites;

	private int _shownCount = 0;

	// Use this for initialization
	void Start ()
	{
		setCount(Account.Instance.getClickLeft(), false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setCount(int count, bool withAnimation = true)
	{
		// Only a decrease of more than 50 from a shown nonzero value is animated; for example,
		// 1000 to 900 steps down, while 1000 to 990 does not.
		if(_shownCount > 0 && _shownCount - count > 50)
		{
			StartCoroutine(animateCounter(_shownCount, count));
		}
		else{
			for(int i = 0; i < items.Length; i++)
			{
				// Extracts digit i: for 4721 and i = 2, 4721 / 100 = 47 and 47 % 10 = 7.
				int num = count / (int)Mathf.Pow(10, i) % 10;
				items[i].setNumber(num, withAnimation);
			}
			_shownCount = count;
		}
	}

	public Sprite getNumberSpriteTop(int number)
	{
		// Sprites are stored in pairs: digit n's top half is at 2n and its bottom half at 2n+1.
		return numberSprites[number * 2];
	}

	public Sprite getNumberSpriteBottom(int number)
	{
		return numberSprites[number * 2 + 1];
	}

	IEnumerator animateCounter(int from, int to)
	{
		// Integer division leaves a remainder that the final loop covers by writing the exact
		// target; for example, 1000 to 900 gives steps of 6 and reaches 910 before the jump to
		// 900.
		int diff = (from - to) / 15;
		for(int k = 0; k < 15; k++)
		{
			from = from - diff;
			for(int i = 0; i < items.Length; i++)
			{
				int num = from / (int)Mathf.Pow(10, i) % 10;
				items[i].setNumber(num, true, true);
			}
			yield return new WaitForSeconds(0.1f);
		}

		for(int i = 0; i < items.Length; i++)
		{
			int num = to / (int)Mathf.Pow(10, i) % 10;
			items[i].setNumber(num, true, true);
		}
		_shownCount = to;
	}
}
