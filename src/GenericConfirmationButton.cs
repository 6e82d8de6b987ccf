/*
 * Shows a label and runs the stored callback on pointer down. Before Initilize is called, a press
 * does nothing because the null action is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GenericConfirmationButton : MonoBehaviour, IPointerDownHandler
{
    public Text labelText;
    private System.Action _buttonAction;

    public void Initilize(string label, System.Action callback)
    {
        labelText.text = label;
        _buttonAction = callback;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _buttonAction?.Invoke();
    }
}
