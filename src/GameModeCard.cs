/*
 * Controls one game-mode card in the selection panel. Initialize fills the labels and the mode
 * tint, and the owning GameModeManager then calls Lock, Unlock or Selected to set the card's look
 * and state. Whenever either button is pressed, the card sends that state to the manager along
 * with its index, so the manager decides what the press means. Save data is looked up by block
 * count, index + 2, and index 0 is the tutorial card.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeCard : MonoBehaviour
{
    public GameModeButton buttonNewGame;
    public GameModeButton buttonContinueGame;
    public Image gameCardImage;
    public Image gameModeImage;
    public Image gridPrevImage;
    public Text gameModeText;
    public Text gridUnknownText;
    public Text numberBlocksText;
    public Text difficultyText;
    public Text highscoreLabelText;
    public Text highscoreValueText;
    public GameObject newSymbol;

    public Color selectColor = new Color(1f, 0.9f, 0.5f, 1f);
    public Color unlockedColor = new Color(0.35f, 0.92f, 0.92f, 1f);
    public Color lockedColor = new Color(0.7f, 0.7f, 0.7f, 1f);

    /// <summary>
    /// Holds the enum's default value until Lock, Unlock or Selected sets it, and is sent to
    /// SelectGameMode on every button press.
    /// </summary>
    private GAME_MODE_CARD_STATE _cardState;
    private GameModeManager _gameModeManager;
    private int _gameModeIndex;
    private Sprite _lockedSprite;
    private Sprite _lockedGridSprite;
    private int _currentHighScore;
    private LanguageController _languageController;
    private int _numDelayLoopsForNewSymbolPopup;

    private WaitForSeconds _waitFor500ms = new WaitForSeconds(0.5f);

    public void Initialize(GameModeManager gameModeManager, 
                            int gameModeIndex, 
                            int currentHighScore, 
                            LanguageController languageController, 
                            Sprite lockedSprite, 
                            Sprite lockedGridSprite)
    {
        _gameModeManager = gameModeManager;
        _gameModeIndex = gameModeIndex;

        _languageController = languageController;

        _lockedSprite = lockedSprite;
        _lockedGridSprite = lockedGridSprite;

        highscoreLabelText.text = _languageController.GetText("guiHiScore");
        highscoreValueText.text = currentHighScore.ToString();

        _currentHighScore = currentHighScore;

        // Handle Tutorial
        if (currentHighScore == -1)
        {
            // A high score of -1 marks the tutorial card: it shows extra text in place of a score
            // and hides the continue button entirely.
            highscoreValueText.text = string.Empty;
            highscoreLabelText.text = _languageController.GetText("trainingModeExtraText");
            highscoreLabelText.fontSize = 12;
            buttonContinueGame.gameObject.SetActive(false);
        }

        // Each index from 0 to 5 gets its own tint; any other index keeps the image's existing
        // color.
        switch (gameModeIndex)
        {
            case 0:
                gameModeImage.color = new Color(1f, 1f, 1f, 1f);
                break;
            case 1:
                gameModeImage.color = new Color(0.99f, 0.96f, 0.35f, 1f);
                break;
            case 2:
                gameModeImage.color = new Color(0.4f, 0.4f, 0.99f, 1f);
                break;
            case 3:
                gameModeImage.color = new Color(0.99f, 0.26f, 0.26f, 1f);
                break;
            case 4:
                gameModeImage.color = new Color(0.35f, 0.9f, 0.35f, 1f);
                break;
            case 5:
                gameModeImage.color = new Color(0.65f, 0.3f, 0.65f, 1f);
                break;
        }

        buttonNewGame.Initialize(languageController);
        buttonContinueGame.Initialize(languageController);

        newSymbol.SetActive(false);
    }

    void Update()
    {
        switch (_cardState)
        {
            case GAME_MODE_CARD_STATE.LOCKED:
                break;
            case GAME_MODE_CARD_STATE.UNLOCKED:
                break;
            case GAME_MODE_CARD_STATE.SELECTED:
                break;
        }
    }

    private void OnSelectNewGame()
    {
        _gameModeManager.SelectGameMode(_gameModeIndex, _cardState, false);
    }

    private void OnSelectContinueGame()
    {
        _gameModeManager.SelectGameMode(_gameModeIndex, _cardState, true);
    }

    public void Lock()
    {
        gameModeImage.overrideSprite = _lockedSprite;
        gridPrevImage.overrideSprite = _lockedGridSprite;
        gameModeText.gameObject.SetActive(false);
        gridUnknownText.gameObject.SetActive(true);

        // While the card is locked, "?" fills the block-count text in place of a number.
        _languageController.GetText("modeColorNumber", numberBlocksText, "?");
        difficultyText.text = "???";
        gameCardImage.color = lockedColor;
        numberBlocksText.color = Color.black;
        difficultyText.color = Color.black;
        highscoreLabelText.text = string.Empty;
        highscoreValueText.text = string.Empty;
        _cardState = GAME_MODE_CARD_STATE.LOCKED;

        buttonNewGame.Lock();
        buttonContinueGame.Lock();
    }

    private void SetNumBlocksText()
    {
        int colors;

        // Index 0 (tutorial) shows 5 colors and every other index shows index + 2, so index 3 also
        // shows 5 and index 5 shows 7.
        if (_gameModeIndex == 0)
        {
            colors = 5;
        }
        else
        {
            colors = _gameModeIndex + 2;
        }

        _languageController.GetText("modeColorNumber", numberBlocksText, colors.ToString());

        // Builds a key such as "modeDifficulty03" for index 3.
        string difficultyLabelKey = "modeDifficulty0" + _gameModeIndex.ToString();
        _languageController.GetText(difficultyLabelKey, difficultyText);
    }

    public void Unlock()
    {
        gameModeImage.overrideSprite = null;
        gridPrevImage.overrideSprite = null;
        gameModeText.gameObject.SetActive(true);
        gridUnknownText.gameObject.SetActive(false);

        SetNumBlocksText();

        gameCardImage.color = unlockedColor;
        numberBlocksText.color = Color.white;
        difficultyText.color = Color.white;
        highscoreLabelText.color = Color.white;
        highscoreValueText.color = Color.white;
        _cardState = GAME_MODE_CARD_STATE.UNLOCKED;

        // The new-game button always becomes active, while the continue button depends on saved
        // data.
        buttonNewGame.Unlock(OnSelectNewGame);
        UpdateCheckForGameContinue();

        // Only a high score of exactly 0 shows the new symbol; the tutorial's -1 and any positive
        // score leave it hidden.
        if (_currentHighScore == 0)
        {
            newSymbol.SetActive(true);
        }
    }

    public void UpdateCheckForGameContinue()
    {
        // Save data is looked up by block count, index + 2, so index 1 checks mode 3.
        if (GameStateSaver.DoesGameModeHaveContinueGameData(_gameModeIndex + 2))
        {
            buttonContinueGame.Unlock(OnSelectContinueGame);
        }
        else
        {
            buttonContinueGame.Lock();
        }
    }

    public void Selected()
    {
        // A locked card is unlocked first so its buttons work, then recolored with the highlight.
        // The resulting SELECTED state makes the manager treat presses as referring to the game
        // already in play.
        if (_cardState == GAME_MODE_CARD_STATE.LOCKED)
        {
            Unlock();
        }

        gameCardImage.color = selectColor;
        numberBlocksText.color = Color.black;
        difficultyText.color = Color.black;
        highscoreLabelText.color = Color.black;
        highscoreValueText.color = Color.black;
        _cardState = GAME_MODE_CARD_STATE.SELECTED;
    }
}
