using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's hub: loads the saves behind the loading panel, opens the tour or the game-mode panel,
/// and starts, continues, saves and resets the game of each board size (3 to 7 block colours).
/// </summary>
public class GameController : MonoBehaviour
{
    public bool playerControl;
    public int lastShowPanelCode;
    public bool isTrainingMode;
    public int numBlockType = 5;

    /// <summary>
    /// Block colours per scheme: 0 Classic, 1 Soft, 2 Tropical.
    /// </summary>
    public Color[,] colorSets = new Color[3, 9]
    {
        { new Color(0.99f, 0.26f, 0.26f), new Color(0.4f, 0.4f, 0.99f), new Color(0.99f, 0.96f, 0.35f), new Color(0.35f, 0.9f, 0.35f), new Color(0.65f, 0.3f, 0.65f), new Color(1f, 0.6f, 0.2f), new Color(0.35f, 0.92f, 0.92f), new Color(1f, 0.5f, 0.8f), new Color(0.55f, 0.55f, 0.55f) },
        { new Color(0.95f, 0.6f, 0.6f), new Color(0.6f, 0.7f, 0.95f), new Color(0.98f, 0.93f, 0.65f), new Color(0.65f, 0.9f, 0.65f), new Color(0.8f, 0.65f, 0.85f), new Color(0.98f, 0.78f, 0.6f), new Color(0.65f, 0.9f, 0.9f), new Color(0.98f, 0.75f, 0.88f), new Color(0.75f, 0.75f, 0.75f) },
        { new Color(1f, 0.35f, 0.45f), new Color(0f, 0.6f, 0.85f), new Color(1f, 0.85f, 0f), new Color(0.2f, 0.8f, 0.45f), new Color(0.6f, 0.25f, 0.75f), new Color(1f, 0.5f, 0f), new Color(0.1f, 0.85f, 0.8f), new Color(1f, 0.4f, 0.7f), new Color(0.45f, 0.35f, 0.3f) }
    };
    public int colorScheme;

    public AudioManager audioManager;
    public LanguageController languageController;
    public LoadingPanelController loadingPanelController;
    public AdPanelController adPanelController;
    public TourScript tourScript;
    public TutorialScript tutorialScript;
    public GameModeManager gameModeManager;
    public Purchaser purchaser;
    public GameObject blockLayer;
    public Image[] helpBlocks;
    public Text scoreText;
    public Text highScoreText;

    private int[,,] _gameBoard = new int[8, 8, 3];
    private int _score;

    public bool AreADsRemoved
    {
        get { return purchaser.IsADRemovalOwned(); }
    }

    public void Initialize()
    {
        loadingPanelController.Initialize();

        GameStateSaver.TryLoadAllGameStateData();
        loadingPanelController.SetNewPercentLoaded(0.6f, "loadingSaves");

        SaveAndLoad.LoadEncrypted<AchievementData>(ref SaveAndLoad.achievementDataEncrypt, "achievementDataEncrypt.gd");
        AchievementData.current = SaveAndLoad.achievementDataEncrypt;
        loadingPanelController.SetNewPercentLoaded(0.8f, "loadingAchievements");

        // The ad panel and the tutorial panel stay active while the scene loads, so that their
        // scripts find their parts; they hide until they are needed.
        adPanelController.Initialize(languageController);
        adPanelController.gameObject.SetActive(false);
        tutorialScript.tutorialPanel.SetActive(false);
        loadingPanelController.SetNewPercentLoaded(0.9f, "loadingAds");

        loadingPanelController.SetNewPercentLoaded(1f, "loadingComplete");
        loadingPanelController.FadeOut();

        // The mode panel opens with this game's card selected, as the game that is already running.
        ContinueGame(numBlockType);

        if (ZPlayerPrefs.GetInt("TourSeen") == 0)
        {
            tourScript.StartTour();
        }
        else
        {
            ShowGameModePanel(false);
        }
    }

    void Update()
    {
        if (TourScript.delayGameTrigger)
        {
            TourScript.delayGameTrigger = false;
            ZPlayerPrefs.SetInt("TourSeen", 1);
            ShowGameModePanel(true);
        }

        if (TutorialScript.gameControllerTrigger)
        {
            TutorialScript.gameControllerTrigger = false;
            playerControl = true;
        }
    }

    /// <summary>
    /// The running game is saved when the application closes, to be continued at the next start.
    /// </summary>
    void OnApplicationQuit()
    {
        if (GStateData.current != null)
        {
            SaveGameState(false);
        }
    }

    /// <summary>
    /// The account level is the highest block level reached in any mode.
    /// </summary>
    public void ShowGameModePanel(bool tourMode)
    {
        int accountLevel = 0;
        for (int mode = 3; mode <= 7; mode++)
        {
            accountLevel = Mathf.Max(accountLevel, ZPlayerPrefs.GetInt("HighHard" + mode + "Gen"));
        }

        gameModeManager.gameObject.SetActive(true);
        gameModeManager.Initialize(numBlockType, accountLevel, tourMode);
    }

    public void NewGame(int numBlockType, bool training)
    {
        this.numBlockType = numBlockType;
        isTrainingMode = training;

        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                _gameBoard[x, y, 0] = 1;
                _gameBoard[x, y, 1] = Random.Range(0, numBlockType);
                _gameBoard[x, y, 2] = 1;
            }
        }
        _score = 0;

        GStateData.current = GameStateRecord(numBlockType);
        GStateData.current.gameBoardState = (int[,,])_gameBoard.Clone();
        GStateData.current.gameStateScore = 0;
        UpdateLabels();

        if (training)
        {
            tutorialScript.StartTutorial();
        }
        else
        {
            playerControl = true;
        }
    }

    /// <summary>
    /// Resumes the saved game of that size, or starts a new one when there is none.
    /// </summary>
    public void ContinueGame(int numBlockType)
    {
        if (!GameStateSaver.TryLoadGameState(numBlockType))
        {
            NewGame(numBlockType, false);
            return;
        }

        this.numBlockType = numBlockType;
        isTrainingMode = false;
        _gameBoard = (int[,,])GStateData.current.gameBoardState.Clone();
        _score = GStateData.current.gameStateScore;
        GStateData.current.wasGameStateSaveLoaded = true;
        UpdateLabels();
    }

    public void SaveGameState(bool unused)
    {
        GStateData.current.gameBoardState = (int[,,])_gameBoard.Clone();
        GStateData.current.gameStateScore = _score;
        GStateData.current.isGameStateSaveAvailable = true;
        GameStateSaver.SaveGameState(numBlockType);
    }

    public void ResetGameNoPrompt()
    {
        NewGame(numBlockType, isTrainingMode);
    }

    public void ToggleBlockLayer(bool isVisible)
    {
        blockLayer.SetActive(isVisible);
    }

    public void ColorHelpBlocks()
    {
        for (int i = 0; i < helpBlocks.Length; i++)
        {
            helpBlocks[i].color = colorSets[colorScheme, i];
        }
    }

    private GStateData GameStateRecord(int numBlockType)
    {
        switch (numBlockType)
        {
            case 3:
                return SaveAndLoad.gStateDataHard3;
            case 4:
                return SaveAndLoad.gStateDataHard4;
            case 6:
                return SaveAndLoad.gStateDataHard6;
            case 7:
                return SaveAndLoad.gStateDataHard7;
            default:
                return SaveAndLoad.gStateDataHard5;
        }
    }

    /// <summary>
    /// The block-mode and goal labels are built as LanguageController.ChangeLanguage builds them.
    /// </summary>
    private void UpdateLabels()
    {
        scoreText.text = _score.ToString();
        highScoreText.text = ZPlayerPrefs.GetInt("HighHard" + numBlockType).ToString();
        languageController.guiBlockMode.text = numBlockType + languageController.GetText("guiBlockMode");
        languageController.goalText.text = languageController.GetText("goalPart01") + StaticFunctions.CalculateGoalBlock(numBlockType) + languageController.GetText("goalPart02");
    }
}
