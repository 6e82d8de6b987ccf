/*
 * Displays another player's score card as a popup: name, rank, score, mode labels, picture and an
 * 8 by 8 grid of board cells. ShowBoard fills the labels from a PlayerCard and converts the card's
 * board data through MetaDataTranslator into an array indexed [column, row, channel]. It then
 * paints each cell: channel 0 is the number shown, channel 1 picks a color from the
 * GameController's current color set, and channel 2 is the level label. Awake caches the
 * GameController and hides the object, ShowBoard activates it, and CloseBoard hides it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MetaBoardCreator : MonoBehaviour
{
    // Add references here!
    [SerializeField] private LanguageController languageController;
    /// <summary>
    /// Set in the inspector. ShowBoard replaces it with the first child Text when the reference is
    /// missing or its component has been destroyed.
    /// </summary>
    public Text playerName;
    public Text rank;
    public Text score;
    public Text modeNum;
    public Text modeType;
    public Text timeRange;
    public Text exitText;
    public Image picture;
    public GameObject modeObject;
    public Sprite defaultSprite;
    // Column holders
    public GameObject[] column0;
    /// <summary>
    /// Like column0, each column array is indexed by row 0 to 7 and needs at least eight cells.
    /// Each cell needs an Image on itself and at least two active Text components in its hierarchy:
    /// the first for the value, the second for the level.
    /// </summary>
    public GameObject[] column1;
    public GameObject[] column2;
    public GameObject[] column3;
    public GameObject[] column4;
    public GameObject[] column5;
    public GameObject[] column6;
    public GameObject[] column7;
    /// <summary>
    /// Must carry a GameController component. Awake reads it once, and ShowBoard uses its colorSets
    /// table and colorScheme index for every cell.
    /// </summary>
    public GameObject gameControllerObject;
    private GameController gameController;

    /// <summary>
    /// Caches the controller from gameControllerObject and then hides the board, so it stays
    /// invisible until ShowBoard activates it.
    /// </summary>
    private void Awake()
    {
        gameController = gameControllerObject.GetComponent<GameController>();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the board with a hard-coded sample card and fixed labels instead of real player data.
    /// </summary>
    public void ShowBoardTest()
    {
        // Make a test card real quick for the tests.
        PlayerCard cardC = new PlayerCard(defaultSprite, "Tester", 59128, 39, 2999, 8, "_0cdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ123456789~-.", false);
        ShowBoard(cardC, "Once", "9", "Mode");
    }

    /// <summary>
    /// Does nothing for a null card. Otherwise it fills every label, activates the object and
    /// repaints all 64 cells; timeSetting and modeNumber are copied straight into their labels.
    /// </summary>
    public void ShowBoard(PlayerCard card, string timeSetting, string modeNumber, string gameModeType)
    {
        if (card == null) { return; }
        // Emergency fix to text renderers
        if (ReferenceEquals(playerName, null) || playerName.Equals(null))
        {
            // Unity's overloaded Equals reports a destroyed component as equal to null even though
            // ReferenceEquals still sees an object, so both checks are needed to catch either
            // case.
            Debug.Log("What da what");
            // The search also covers inactive children and takes the first Text in hierarchy
            // order. Only playerName is recovered this way; the other labels are not.
            Text[] textCompArray = this.GetComponentsInChildren<Text>(true);
            playerName = textCompArray[0];
        }
        // Activation comes before any label is written, so an exception later in this method
        // leaves the board visible with partly updated content.
        this.gameObject.SetActive(true);    // Activate the object
        //Show data from the parameter PlayerCard
        playerName.text = card.playerName;
        rank.text = card.rank.ToString();
        score.text = card.highScore.ToString();
        modeNum.text = modeNumber;
        // This label and exitText both come from the LanguageController by key, so they follow the
        // current language.
        modeType.text = languageController.GetText("highScoresMode");
        timeRange.text = timeSetting;
        picture.sprite = card.profileImage;
        exitText.text = languageController.GetText("highScoresExit");
        
        // Convert the block information to blocks
        int[,,] boardData = new int[8, 8, 3];
        // If conversion fails, cell column 4, row 4 is given value 8, color index 8 and level 2,
        // so the popup still shows one marked tile. Cells the converter did not write keep the
        // zeros the new array starts with.
        if (!MetaDataTranslator.TryConvertMetaToGameBoard(ref card.boardData, ref boardData))
        {
            boardData[4, 4, 0] = 8;
            boardData[4, 4, 1] = 8;
            boardData[4, 4, 2] = 2;
        }


        // Load our column\cell information
        for (int i = 0; i < 8; i++) // Column 0
        {
            // Access the column and the Image components of it's children
            column0[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[0, i, 1]];
            // Components come back in hierarchy order, so index 0 must be the value text and index
            // 1 the level text. Inactive Text objects are skipped by this call.
            Text[] textComponentArray = column0[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[0, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                // A value of -1 shows "?" and leaves the font size as it was, so a size set during
                // an earlier showing carries over. Otherwise the font shrinks as digits grow: 7
                // uses 24, 64 uses 20, 512 uses 18, 2048 uses 13, 65536 uses 10, and 131072 or
                // more uses 9.
                textComponentArray[0].text = boardData[0, i, 0].ToString();
                if (boardData[0, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[0, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[0, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[0, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[0, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            // A level of -1 shows lv?, and any other level, including 0, gets the prefix lv, so 3
            // reads lv3.
            if (boardData[0,i,2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[0, i, 2]; }
        }
        // Same steps as column 0, reading boardData[1, i, ...]. The first array index is the
        // column and i is the row, so column1[i] shows cell (1, i).
        for (int i = 0; i < 8; i++) // Column 1
        {
            // Access the column and the Image components of it's children
            column1[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[1, i, 1]];
            Text[] textComponentArray = column1[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[1, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[1, i, 0].ToString();
                if (boardData[1, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[1, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[1, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[1, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[1, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[1, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[1, i, 2]; }
        }
        // Column 2. The color index in channel 1 must be a valid second index into
        // gameController.colorSets for the active colorScheme.
        for (int i = 0; i < 8; i++) // Column 2
        {
            // Access the column and the Image components of it's children
            column2[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[2, i, 1]];
            Text[] textComponentArray = column2[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[2, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[2, i, 0].ToString();
                if (boardData[2, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[2, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[2, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[2, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[2, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[2, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[2, i, 2]; }
        }
        // Column 3, painted the same way. Here a value of 0 is shown as the text 0 at font size
        // 24, not left blank.
        for (int i = 0; i < 8; i++) // Column 3
        {
            // Access the column and the Image components of it's children
            column3[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[3, i, 1]];
            Text[] textComponentArray = column3[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[3, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[3, i, 0].ToString();
                if (boardData[3, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[3, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[3, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[3, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[3, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[3, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[3, i, 2]; }
        }
        // Column 4 holds the fallback cell when conversion fails, at row 4 of this loop.
        for (int i = 0; i < 8; i++) // Column 4
        {
            // Access the column and the Image components of it's children
            column4[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[4, i, 1]];
            Text[] textComponentArray = column4[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[4, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[4, i, 0].ToString();
                if (boardData[4, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[4, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[4, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[4, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[4, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[4, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[4, i, 2]; }
        }
        // Column 5, with the same value, size and level rules as column 0.
        for (int i = 0; i < 8; i++) // Column 5
        {
            // Access the column and the Image components of it's children
            column5[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[5, i, 1]];
            Text[] textComponentArray = column5[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[5, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[5, i, 0].ToString();
                if (boardData[5, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[5, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[5, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[5, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[5, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[5, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[5, i, 2]; }
        }
        // Column 6, with the same rules. A cell whose value is -1 but whose level is known shows
        // "?" with a numbered level.
        for (int i = 0; i < 8; i++) // Column 6
        {
            // Access the column and the Image components of it's children
            column6[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[6, i, 1]];
            Text[] textComponentArray = column6[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[6, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[6, i, 0].ToString();
                if (boardData[6, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[6, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[6, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[6, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[6, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[6, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[6, i, 2]; }
        }
        // Column 7 is the last column. After this loop all 64 cells have been repainted from
        // boardData.
        for (int i = 0; i < 8; i++) // Column 7
        {
            // Access the column and the Image components of it's children
            column7[i].GetComponent<Image>().color = gameController.colorSets[gameController.colorScheme, boardData[7, i, 1]];
            Text[] textComponentArray = column7[i].GetComponentsInChildren<Text>();
            // Set the text
            if (boardData[7, i, 0] == -1) { textComponentArray[0].text = "?"; }
            else
            {
                textComponentArray[0].text = boardData[7, i, 0].ToString();
                if (boardData[7, i, 0] < 10) { textComponentArray[0].fontSize = 24; }
                else if (boardData[7, i, 0] < 100) { textComponentArray[0].fontSize = 20; }
                else if (boardData[7, i, 0] < 1000) { textComponentArray[0].fontSize = 18; }
                else if (boardData[7, i, 0] < 10000) { textComponentArray[0].fontSize = 13; }
                else if (boardData[7, i, 0] < 100000) { textComponentArray[0].fontSize = 10; }
                else { textComponentArray[0].fontSize = 9; }
            }
            if (boardData[7, i, 2] == -1) { textComponentArray[1].text = "lv?"; }
            else { textComponentArray[1].text = "lv" + boardData[7, i, 2]; }
        }
    }
    /// <summary>
    /// Only hides the popup. Labels and cells keep their content until the next ShowBoard
    /// overwrites them.
    /// </summary>
    public void CloseBoard()
    {
        gameObject.SetActive(false);
    }
}
