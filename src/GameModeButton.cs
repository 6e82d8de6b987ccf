/*
 * A mode button that runs a stored action on pointer down. Unlock stores the action and applies
 * the active colors and glow animation. Lock clears the action so presses do nothing, and applies
 * the inactive look.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameModeButton : MonoBehaviour, IPointerDownHandler
{
    public Image buttonImage;
    public Text buttonText;
    public string labelId;
    public Color activeColor;
    public Color unactiveColor;
    public Color activeTextColor;
    public Color unactiveTextColor;

    private LanguageController _languageController;
    private Action _buttonAction;


    /// <summary>
    /// Optional; Lock and Unlock skip the animation when it is unassigned.
    /// </summary>
    public Animator animator;

    public void Initialize(LanguageController languageController)
    {
        _languageController = languageController;
        buttonText.text = languageController.GetText(labelId);
    }

    public void Lock()
    {
        _buttonAction = null;
        buttonImage.color = unactiveColor;
        buttonText.color = unactiveTextColor;

        if (animator != null)
        {
            animator.Play("ContinueIdle");
        }
    }

    public void Unlock(Action buttonAction)
    {
        _buttonAction = buttonAction;
        buttonImage.color = activeColor;
        buttonText.color = activeTextColor;

        if (animator != null)
        {
            animator.Play("ContinueGlow");
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The action is null after Lock or before the first Unlock, so presses on a locked button
        // are ignored.
        if (_buttonAction != null)
        {
            _buttonAction();
        }
    }
}
