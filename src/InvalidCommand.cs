/*
 * Briefly shows a localized message: Message sets the child text by key and activates the object,
 * and Update hides it again after 1.97 seconds of game time.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvalidCommand : MonoBehaviour {
    [SerializeField]
    private LanguageController languageController;

    private bool _turnOffAfterDelay;
    private float _turnOffAfterDelayStartTime;

    // Use this for initialization
    void Awake () {
        gameObject.SetActive(false);
    }
    void Update()
    {
        if(_turnOffAfterDelay && Time.time - _turnOffAfterDelayStartTime >= 1.97f)
        {
            gameObject.SetActive(false);
            _turnOffAfterDelay = false;
        }
    }

    public void Message(string message)
    {
        gameObject.SetActive(false);
        // The true argument lets the Text be found even though the object was just deactivated.
        languageController.GetText(message, GetComponentInChildren<Text>(true));
        gameObject.SetActive(true);
        _turnOffAfterDelay = true;
        // Resetting the start time means a new message shown over an old one gets the full delay.
        _turnOffAfterDelayStartTime = Time.time;
    }
}
