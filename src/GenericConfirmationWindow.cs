/*
 * Reusable modal that fills in title and body text, labels two buttons and stores the caller's
 * confirm and cancel actions. It hides itself in Start and is shown by Initialize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GenericConfirmationWindow : MonoBehaviour
{
    public Text titleText;
    public Text bodyText;
    
    public GenericConfirmationButton confirmButton;
    public GenericConfirmationButton cancelButton;

    private Action _confirmCallback, _cancelCallback;

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Initialize(string title, string body, string confirmButtonText, string cancelButtonText, Action confirmCallback, Action cancelCallback)
    {
        titleText.text = title;
        bodyText.text = body;

        _confirmCallback = confirmCallback;
        _cancelCallback = cancelCallback;

        // The buttons receive this window's wrapper methods rather than the raw callbacks, so
        // either choice runs the stored action if it is not null and then hides the window.
        confirmButton.Initilize(confirmButtonText, ConfirmCallback);
        cancelButton.Initilize(cancelButtonText, CancelCallback);

        gameObject.SetActive(true);
    }

    void ConfirmCallback()
    {
        if (_confirmCallback != null)
            _confirmCallback();
        CloseWindow();
    }

    void CancelCallback()
    {
        if (_cancelCallback != null)
            _cancelCallback();
        CloseWindow();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
