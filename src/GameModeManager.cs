/*
 * Runs the game-mode selection panel. It wires up the six cards, unlocks them by account level,
 * highlights the mode in play, and turns card presses into continue, new-game or reset calls on
 * the GameController. Opening the panel takes player control away. ExitPanel plays the exit
 * animation and, when asked, restores control on the next frame; Update hides the panel 0.75 s
 * later. A confirmation dialog appears before any action that would replace a mode holding saved
 * progress.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour 
{
    public Animator animator;
    public GameObject gameCardTutorial;
    public GameObject gameCard03;
    public GameObject gameCard04;
    public GameObject gameCard05;
    public GameObject gameCard06;
    public GameObject gameCard07;
    public GameObject closeButton;
    public Sprite lockedSprite;
    public Sprite lockedGridSprite;

    public GameObject languageControllerObject;

    private LanguageController _languageController;

    [SerializeField]
    private GameController gameController;
    [SerializeField]
    private InvalidCommand _invalidCommand;
    [SerializeField]
    private GenericConfirmationWindow _genericConfirmationWindow;

    /// <summary>
    /// Slot 0 is the tutorial card. Slots 1–5 read their high scores from HighHard3 to HighHard7,
    /// so slot i stands for i + 2 blocks.
    /// </summary>
    private GameModeCard[] _gameModeCards;
    private int _currentlySelectedIndex;
    private bool _tourMode;
    private bool _taggedForClose;
    private float _timeTaggedForClose;
    private bool _returnPlayerControlOnNextFrame;
    
    void Awake()
    {
        _gameModeCards = new GameModeCard[6];

        _gameModeCards[0] = gameCardTutorial.GetComponent<GameModeCard>();
        _gameModeCards[1] = gameCard03.GetComponent<GameModeCard>();
        _gameModeCards[2] = gameCard04.GetComponent<GameModeCard>();
        _gameModeCards[3] = gameCard05.GetComponent<GameModeCard>();
        _gameModeCards[4] = gameCard06.GetComponent<GameModeCard>();
        _gameModeCards[5] = gameCard07.GetComponent<GameModeCard>();
    }

    public void Initialize(int numBlockType, int accountLevel, bool tourMode = false)
    {
        int index = 0;

        // Input stays off while the panel is open, until ExitPanel(true) hands it back.
        gameController.playerControl = false;
        _taggedForClose = false;
        _languageController = languageControllerObject.GetComponent<LanguageController>();

        _gameModeCards[0].Initialize(this, 0, -1, _languageController, lockedSprite, lockedGridSprite);
        _gameModeCards[1].Initialize(this, 1, ZPlayerPrefs.GetInt("HighHard3"), _languageController, lockedSprite, lockedGridSprite);
        _gameModeCards[2].Initialize(this, 2, ZPlayerPrefs.GetInt("HighHard4"), _languageController, lockedSprite, lockedGridSprite);
        _gameModeCards[3].Initialize(this, 3, ZPlayerPrefs.GetInt("HighHard5"), _languageController, lockedSprite, lockedGridSprite);
        _gameModeCards[4].Initialize(this, 4, ZPlayerPrefs.GetInt("HighHard6"), _languageController, lockedSprite, lockedGridSprite);
        _gameModeCards[5].Initialize(this, 5, ZPlayerPrefs.GetInt("HighHard7"), _languageController, lockedSprite, lockedGridSprite);

        // Maps the current block count to a slot: 0 stays slot 0, and any other count becomes
        // count − 2, so 5 blocks selects slot 3.
        if (numBlockType != 0)
        {
            index = numBlockType - 2;
        }

        // In training mode the tutorial slot is highlighted. The one exception is slot -3, which
        // comes only from a count of -1.
        if ((index != -3) && (gameController.isTrainingMode))
        {
            index = 0;
        }
      
        // Slots 0 and 3 (tutorial and 5 blocks) are always open. Account levels 4, 5, 6 and
        // 7-or-more open slots 2, 4, 1 and 5 in turn, and each level keeps the slots opened below
        // it.
        _gameModeCards[0].Unlock();
        _gameModeCards[3].Unlock();

        if (accountLevel >= 7)
        {
            _gameModeCards[2].Unlock();
            _gameModeCards[4].Unlock();
            _gameModeCards[1].Unlock();
            _gameModeCards[5].Unlock();
        }
        else
        {
            switch (accountLevel)
            {
                case 6:
                    _gameModeCards[2].Unlock();
                    _gameModeCards[4].Unlock();
                    _gameModeCards[1].Unlock();
                    _gameModeCards[5].Lock();
                    break;
                case 5:
                    _gameModeCards[2].Unlock();
                    _gameModeCards[4].Unlock();
                    _gameModeCards[1].Lock();
                    _gameModeCards[5].Lock();
                    break;
                case 4:
                    _gameModeCards[2].Unlock();
                    _gameModeCards[4].Lock();
                    _gameModeCards[1].Lock();
                    _gameModeCards[5].Lock();
                    break;
                default:
                    _gameModeCards[2].Lock();
                    _gameModeCards[4].Lock();
                    _gameModeCards[1].Lock();
                    _gameModeCards[5].Lock();
                    break;
            }
        }

        // Runs after the lock pass so that Selected can unlock the mode in play even when the
        // account level would lock it. Slots outside 0–5 get no highlight.
        if (index > -1 && index < 6)
        {
            _gameModeCards[index].Selected();
        }

        _tourMode = tourMode;

        // Tour mode leaves the panel without its close button.
        if (_tourMode)
        {
            closeButton.SetActive(false); 
        }
        else
        {
            closeButton.SetActive(true); 
        }

        animator.Play("GameModePanelEnter");
    }

    public void SelectGameMode(int gameModeIndex, GAME_MODE_CARD_STATE state, bool isContinue)
    {
        switch (state)
        {
            // A locked card only shows the unlock hint.
            case GAME_MODE_CARD_STATE.LOCKED:
                _invalidCommand.Message("menuTextUnlockHint");
                break;
            case GAME_MODE_CARD_STATE.UNLOCKED:
                // Continuing another mode saves the running game first when one exists, then loads
                // slot + 2 and returns control.
                if (isContinue)
                {
                    if (GStateData.current != null)
                    {
                        gameController.SaveGameState(false);
                    }
                    gameController.ContinueGame(gameModeIndex + 2);
                    ExitPanel(true);
                }
                else
                {
                    // select
                    string modeName;
                    // Builds the mode name for the warning; for example, slot 3 gives "5" followed
                    // by the block text.
                    if (gameModeIndex == 0)
                    {
                        modeName = _languageController.GetText("warningLoseProgressTraining");
                    }
                    else
                    {
                         modeName = (gameModeIndex + 2).ToString() + _languageController.GetText("warningLoseProgressBlock");
                    }

                    // Starting fresh in a mode that holds saved progress asks first. OK saves the
                    // running game, starts the new one and closes without returning control;
                    // Cancel passes no action.
                    if (GameStateSaver.DoesGameModeHaveContinueGameData(gameModeIndex + 2))
                    {
                        _genericConfirmationWindow.Initialize(_languageController.GetText("warningLoseProgressTitle"), _languageController.GetDoubleText("warningLoseProgressBodyPart1", "warningLoseProgressPart2", modeName), _languageController.GetText("buttonOK"), _languageController.GetText("buttonCancel"), () =>
                        {
                            if (GStateData.current != null)
                            {
                                gameController.SaveGameState(false);
                            }
                            // The tutorial always starts as a 5-block game with the training flag
                            // set.
                            if (gameModeIndex == 0)
                            {
                                gameController.NewGame(5, true);
                            }
                            else
                            {
                                gameController.NewGame(gameModeIndex + 2, false);
                            }
                            ExitPanel(false);
                        }, null);
                    }
                    else
                    {
                        // With no saved progress in that mode, the same steps run at once, without
                        // a dialog.
                        if (GStateData.current != null)
                        {
                            gameController.SaveGameState(false);
                        }
                        if (gameModeIndex == 0)
                        {
                            gameController.NewGame(5, true);
                        }
                        else
                        {
                            gameController.NewGame(gameModeIndex + 2, false);
                        }
                        ExitPanel(false);
                    }
                }
                break;
            case GAME_MODE_CARD_STATE.SELECTED:
                // Continue on the mode already in play just closes the panel and hands back
                // control.
                if (isContinue)
                {
                    ExitPanel(true);
                }
                else
                {
                    string modeName;
                    if (gameModeIndex == 0)
                    {
                        modeName = _languageController.GetText("warningLoseProgressTraining");
                    }
                    else
                    {
                        modeName = (gameModeIndex + 2).ToString() + _languageController.GetText("warningLoseProgressBlock");
                    }
                    // A new game in the mode already in play resets that game after confirmation,
                    // rather than saving and reloading it.
                    _genericConfirmationWindow.Initialize(_languageController.GetText("warningLoseProgressTitle"), _languageController.GetDoubleText("warningLoseProgressBodyPart1", "warningLoseProgressPart2", modeName), _languageController.GetText("buttonContinueGame"), _languageController.GetText("buttonCancel"), () =>
                    {
                        gameController.ResetGameNoPrompt();
                        ExitPanel(false);
                    }, null);
                }
                break;                
        }
    }

    void Update()
    {
        // Deactivates the panel once 0.75 s of game time has passed since ExitPanel started the
        // exit animation.
        if (_taggedForClose)
        {
            if (Time.time - _timeTaggedForClose >= 0.75f)
            {
                _taggedForClose = false;
                gameObject.SetActive(false);
            }
        }

        // Set by ExitPanel(true). Control returns on the first Update after the exit, well before
        // the panel hides.
        if (_returnPlayerControlOnNextFrame)
        {
            gameController.playerControl = true;
            _returnPlayerControlOnNextFrame = false;
        }
    }

    public void ExitPanel(bool returnPlayerControl)
    {
        _taggedForClose = true;
        _timeTaggedForClose = Time.time;
        _returnPlayerControlOnNextFrame = returnPlayerControl;

        animator.Play("GameModePanelExit");
    }

    public void PlayGameModePopUpSound()
    {
        gameController.audioManager.PlaySound(AUDIO_CLIP.GAME_MODE_POP_UP);
    }
}
