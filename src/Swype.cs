/*
 * Slides a panel horizontally between a middle stop and a left stop, one fixed step per frame, and
 * after each move swaps which round indicator and arrow button is shown. LastCklick slides in the
 * direction the left and right flags allow, but only while the parent ScrollRect is not at that
 * edge. BtnPresed starts the button slides, which skip that check. BtnSwitch flips the flags so
 * the next drag goes the other way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Swype : MonoBehaviour
{
	public GameObject pnl;

	public GameObject img;

	private Vector2 startPos;

	private Vector2 endPos;

	private Vector2 result;

	/// <summary>
	/// Panel's anchored position at Start; it is the right-hand stop for slides.
	/// </summary>
	private Vector2 pnlMid;

	private Vector2 pnlRight;

	/// <summary>
	/// Left stop: start x minus four image widths, e.g. 800 units left for a 200-wide image; only
	/// its x is compared.
	/// </summary>
	private Vector2 pnlLeft;

	private RectTransform pnlRect;

	private RectTransform imgRect;

	public GameObject round1;

	public GameObject round2;

	public GameObject buttonLeft;

	public GameObject buttonRight;

	public Animator parentAnimator;

	private bool right;

	private bool left;

	/// <summary>
	/// Loop flag shared by all slide coroutines; each slide ends when it is cleared at the stop.
	/// </summary>
	private bool moving = true;

	private void Start()
	{
		this.pnlRect = this.pnl.GetComponent<RectTransform>();
		this.imgRect = this.img.GetComponent<RectTransform>();
		this.pnlMid = this.pnlRect.anchoredPosition;
		this.pnlRight = new Vector2(this.pnlMid.x + this.pnlRect.rect.x / 1.5f, this.pnl.transform.position.y);
		this.pnlLeft = new Vector2(this.pnlRect.anchoredPosition.x - this.imgRect.rect.width * 4f, this.pnl.transform.position.y);
		this.startPos = this.pnl.transform.position;
		this.BtnSwitch("right");
	}

	private void Update()
	{
	}

	public void FirstCklick()
	{
		this.startPos = Input.mousePosition;
	}

	public void LastCklick()
	{
		this.endPos = this.pnl.transform.position;
		this.result = new Vector2(this.pnlRect.anchoredPosition.x + this.imgRect.rect.width, this.pnl.transform.position.y);
		// SlidePanel never sets this flag itself, so it must be true before the slide starts.
		this.moving = true;
		this.Clkc();
	}

	public void Clkc()
	{
		base.StartCoroutine(this.SlidePanel());
	}

	public IEnumerator SlidePanel()
	{
		// A leftward slide runs only while the scroll position is at least 0.1; e.g. at 0.05
		// nothing moves and the buttons stay as they are.
		if (this.left && this.parentAnimator.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition >= 0.1f)
		{
			while (this.moving)
			{
				yield return new WaitForEndOfFrame();
				// Moves the world position 10 units per frame but tests anchored x, then snaps
				// exactly to the stop.
				this.pnl.transform.position = new Vector2(this.pnl.transform.position.x + Vector2.left.x * 10f, this.pnl.transform.position.y);
				if (this.pnlRect.anchoredPosition.x <= this.pnlLeft.x)
				{
					this.moving = false;
					this.pnlRect.anchoredPosition = new Vector2(this.pnlLeft.x, this.pnlRect.anchoredPosition.y);
				}
			}
			this.BtnSwitch("left");
		}
		else if (this.right && this.parentAnimator.GetComponent<ScrollRect>().horizontalNormalizedPosition <= 0.9f)
		{
			while (this.moving)
			{
				yield return new WaitForEndOfFrame();
				this.pnl.transform.position = new Vector2(this.pnl.transform.position.x + Vector2.right.x * 10f, this.pnl.transform.position.y);
				if (this.pnlRect.anchoredPosition.x >= this.pnlMid.x)
				{
					this.moving = false;
					this.pnlRect.anchoredPosition = new Vector2(this.pnlMid.x, this.pnlRect.anchoredPosition.y);
				}
			}
			this.BtnSwitch("right");
		}
		yield return null;
	}

	private void BtnSwitch(string side)
	{
		// Side strings other than left or right do nothing.
		if (side != null)
		{
			if (side == "left")
			{
				this.round1.SetActive(false);
				this.round2.SetActive(true);
				this.buttonLeft.GetComponent<Button>().enabled = true;
				this.buttonRight.GetComponent<Button>().enabled = false;
				this.buttonLeft.GetComponent<Image>().enabled = true;
				this.buttonRight.GetComponent<Image>().enabled = false;
				this.left = false;
				this.right = true;
				Debug.Log("LeftMethod");
				return;
			}
			if (side == "right")
			{
				this.round2.SetActive(false);
				this.round1.SetActive(true);
				this.buttonRight.GetComponent<Button>().enabled = true;
				this.buttonLeft.GetComponent<Button>().enabled = false;
				this.buttonRight.GetComponent<Image>().enabled = true;
				this.buttonLeft.GetComponent<Image>().enabled = false;
				// Reaching the middle arms a leftward move next and shows round1 and the right
				// button.
				this.left = true;
				this.right = false;
				Debug.Log("RightMethod");
				return;
			}
		}
	}

	public IEnumerator LeftButton()
	{
		this.moving = true;
		while (this.moving)
		{
			yield return new WaitForEndOfFrame();
			// Unlike SlidePanel, these button slides stop without snapping, so the panel may end
			// slightly past the stop.
			this.pnl.transform.position = new Vector2(this.pnl.transform.position.x + Vector2.right.x * 8f, this.pnl.transform.position.y);
			if (this.pnlRect.anchoredPosition.x >= this.pnlMid.x)
			{
				this.moving = false;
			}
		}
		this.BtnSwitch("right");
	}

	public IEnumerator RightButton()
	{
		this.moving = true;
		while (this.moving)
		{
			yield return new WaitForEndOfFrame();
			this.pnl.transform.position = new Vector2(this.pnl.transform.position.x + Vector2.left.x * 8f, this.pnl.transform.position.y);
			if (this.pnlRect.anchoredPosition.x <= this.pnlLeft.x)
			{
				this.moving = false;
			}
		}
		this.BtnSwitch("left");
	}

	public void BtnPresed(string side)
	{
		if (side != null)
		{
			// right moves the panel left to the left stop, and left moves it back to the middle.
			if (side == "right")
			{
				base.StartCoroutine(this.RightButton());
				return;
			}
			if (side == "left")
			{
				base.StartCoroutine(this.LeftButton());
				return;
			}
		}
	}
}
