/*
 * Picks a card value once per install and keeps it. The first Start draws 0, 1 or 2 with
 * Random.Range, whose integer upper bound is exclusive, and stores it, and each later start shows
 * the same sprite on both images. getCardNominal maps the stored index to "25", "50" or "100", or
 * returns null before any value is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardRandomizer : MonoBehaviour
{
	public static readonly string TAG_CARD_NOMINAL = "card_nominal";

	public Image _eggCard;
	public Image _animCard;

	public Sprite _card_25;
	public Sprite _card_50;
	public Sprite _card_100;

	// Use this for initialization
	void Start ()
	{
		int cardNominal = EncryptedPlayerPrefs.GetInt(TAG_CARD_NOMINAL, -1);
		if(cardNominal == -1)
		{
			cardNominal = Random.Range(0, 3);
			EncryptedPlayerPrefs.SetInt(TAG_CARD_NOMINAL, cardNominal);
		}

		switch(cardNominal)
		{
			case 0:
				_eggCard.overrideSprite = _card_25;
				_animCard.overrideSprite = _card_25;
				break;
			case 1:
				_eggCard.overrideSprite = _card_50;
				_animCard.overrideSprite = _card_50;
				break;
			case 2:
				_eggCard.overrideSprite = _card_100;
				_animCard.overrideSprite = _card_100;
				break;
		}
	}

	public static string getCardNominal()
	{
		string nominal = null;
		int cardNominal = EncryptedPlayerPrefs.GetInt(TAG_CARD_NOMINAL, -1);
		switch(cardNominal)
		{
			case 0:
				nominal = "25";
				break;
			case 1:
				nominal = "50";
				break;
			case 2:
				nominal = "100";
				break;
		}

		return nominal;

	}
}
