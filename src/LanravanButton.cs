/*
 * Shrinks the object when a pointer goes down and lets it grow back over a short countdown, then
 * calls ButtonAction, which subclasses override to do the button's work.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class LanravanButton : MonoBehaviour, IPointerDownHandler
{
    private const float PressDuration = .07f;
    /// <summary>
    /// Counts down during a press and is set back after it, so every press animates.
    /// </summary>
    private float timeToPress = PressDuration;
    private WaitForSeconds frameTime;
    private Color originalColor;

    void Start()
    {
        frameTime = new WaitForSeconds(Time.fixedDeltaTime);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(PressButton());
    }

    IEnumerator PressButton()
    {
        while (timeToPress > 0)
        {
            // Scale is 1 - 0.6 × timeToPress, so at 0.07 it starts at 0.958 and rises toward 1 as
            // the countdown falls.
            float lerpValue = Mathf.Lerp(1.0f, .4f, timeToPress);
            gameObject.transform.localScale = new Vector3(lerpValue, lerpValue, 1);
            yield return frameTime;
            timeToPress -= Time.fixedDeltaTime;
        }
        timeToPress = PressDuration;
        ButtonAction();
        yield return null;
    }

    protected virtual void ButtonAction()
    {
    }

  
}
