/*
 * Runs the startup sequence once: sets the language to English, then signs in to Google, then
 * initializes the GameController, and marks itself initialized afterwards.
 */
using UnityEngine;

public class InitializationManager : MonoBehaviour 
{
    public GameController gameController;
    public GoogleController googleController;
    public LanguageController languageController;

    public bool IsInitialized { get; private set; }

    void Awake()
    {
        if (IsInitialized == false)
        {
            InitializeGameInCorrectOrder();
        }
    }

    void Start()
    {
        // Normally does nothing, because Awake has already run the sequence; it retries only if
        // Awake's run stopped before the flag was set.
        if (IsInitialized == false)
        {
            InitializeGameInCorrectOrder();
        }
    }

    private void InitializeGameInCorrectOrder()
    {
        languageController.ChangeLanguage(LANGUAGE.ENGLISH);
        googleController.SignIn();
        gameController.Initialize();
        IsInitialized = true;
    }
}
