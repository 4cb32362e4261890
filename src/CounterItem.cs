/*
 * Draws one flip-clock digit from four images: static top and bottom halves behind, and scalable
 * halves in front that are squashed vertically to show a flip. setNumber either sets a digit at
 * once, stopping any running flip, or records a target in _lastSetNum and starts runAnimation if
 * no flip is running. The coroutine flips straight to the latest target, so targets set during a
 * flip are picked up on the next loop pass instead of starting a second coroutine. Sprites come
 * from the linked CounterController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CounterItem : MonoBehaviour
{
    int currentNum;
    int _lastSetNum;

    public Image topStatic;
    public Image bottomStatic;

    public Image topScalable;
    public Image bottomScalable;

    public CounterController _counterController;

    private bool _isRunningCoroutine = false;
    private Coroutine _coroutine;
    private float _animationSpeed;

    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Values outside 0 to 9 are ignored.
    /// </summary>
    public void setNumber(int number, bool isAnimated = true, bool extraSpeed = false)
    {
        if(number >=0 && number < 10)
        {
            if(!isAnimated)
            {
                // Stopping mid-flip also clears the flag; otherwise a later animated call would
                // see a running coroutine and never start one.
                if(_coroutine != null && _isRunningCoroutine)
                {
                    StopCoroutine(_coroutine);
                    _coroutine = null;
                    _isRunningCoroutine = false;
                }

                currentNum = number;
                setValue();
            }else if(currentNum != number || _lastSetNum != number)
            {
                // Always records the newest target, which a running coroutine reads at the end of
                // its current flip.
                _lastSetNum = number;
                if(!_isRunningCoroutine)
                {
                    if(extraSpeed)
                    {
                        // The faster 0.12 s flip is what CounterController's step animation
                        // requests; the speed is fixed when the coroutine starts and kept until it
                        // ends.
                        _animationSpeed = 0.12f;
                    }else{
                        _animationSpeed = 0.35f;
                    }
                    _coroutine = StartCoroutine(runAnimation(_animationSpeed));
                }
                
            }
        }
    }

    void setValue()
    {
        topScalable.overrideSprite = _counterController.getNumberSpriteTop(currentNum);
        bottomScalable.overrideSprite = _counterController.getNumberSpriteBottom(currentNum);

        topScalable.rectTransform.localScale = new Vector3(1, 1, 1);
        bottomScalable.rectTransform.localScale = new Vector3(1, 1, 1);

        topStatic.overrideSprite = _counterController.getNumberSpriteTop(currentNum);
        bottomStatic.overrideSprite = _counterController.getNumberSpriteBottom(currentNum);
    }

    IEnumerator runAnimation(float totalTime)
    {
        _isRunningCoroutine = true;

        while(currentNum != _lastSetNum)
        {
            int newNumber = _lastSetNum;
            // The front top keeps the old digit and the static top shows the new one, so squashing
            // the front top to zero reveals the new upper half; the front bottom then grows from
            // zero height to cover the old lower half with the new one.
            topScalable.overrideSprite = _counterController.getNumberSpriteTop(currentNum);
            bottomScalable.overrideSprite = _counterController.getNumberSpriteBottom(newNumber);

            topScalable.rectTransform.localScale = new Vector3(1, 1, 1);
            bottomScalable.rectTransform.localScale = new Vector3(1, 0, 1);

            topStatic.overrideSprite = _counterController.getNumberSpriteTop(newNumber);
            bottomStatic.overrideSprite = _counterController.getNumberSpriteBottom(currentNum);

            float spentTime = 0f;
            // The top half takes 60% of the time and the bottom 40%; at 0.35 s that is 0.21 s and
            // 0.14 s.
            float topTime = totalTime * 0.6f;
            float bottomTime = totalTime * 0.4f;
            float value = 0f;

            while(spentTime < topTime)
            {
                spentTime += Time.deltaTime;
                value = 1f - spentTime / topTime;
                // Clamped because the last frame's deltaTime can push spentTime past topTime.
                if(value < 0f) value = 0f;
                topScalable.rectTransform.localScale = new Vector3(1f, value, 1f);
                yield return new WaitForEndOfFrame();
            }

            spentTime = 0f;
            value = 0f;

            while(spentTime < bottomTime)
            {
                spentTime += Time.deltaTime;
                value = spentTime / bottomTime;
                if(value > 1f) value = 1f;
                bottomScalable.rectTransform.localScale = new Vector3(1f, value, 1f);
                yield return new WaitForEndOfFrame();

            }

            // currentNum changes only after a full flip; until then setNumber also compares the
            // new digit with the pending target.
            currentNum = newNumber;
        }

        // Cleared after the loop so the next setNumber call can start a new flip.
        _isRunningCoroutine = false;
    }
}
