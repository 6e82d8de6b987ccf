/*
 * Loads the words and phrases for one language from the "languages" XML resource into a hashtable,
 * then rewrites the text and font of every UI label wired to this component. ChangeLanguage runs
 * SetLanguage first. Only on a zero result does it record the new language and walk its label
 * list, so the table, language, font and labels change together. The font is picked by SetLanguage
 * after a load, or earlier by ChangeLanguageViaButton from a button's integer code. The GetText
 * and GetDoubleText overloads serve both that walk and other components: they read the same table,
 * fall back to ":)" on a missing key, and some also size the font by language.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;

public class LanguageController : MonoBehaviour
{

    //--- Text Information ---
    private Hashtable textValues = new Hashtable();
    private string path;

    /// <summary>
    /// One font per language. SetLanguage copies the matching one into currentLanguageFont after a
    /// successful load, and ChangeLanguageViaButton copies it before the load.
    /// </summary>
    public Font englishFont;
    public Font japaneseFont;
    public Font koreanFont;

    /// <summary>
    /// Recorded by ChangeLanguage only after SetLanguage succeeds. The font-size overloads of
    /// GetText switch on it, so it tracks the strings held in textValues.
    /// </summary>
    private LANGUAGE language;
    /// <summary>
    /// Applied to every label this class writes. It stays null until a language is chosen and then
    /// holds the font of the most recent choice.
    /// </summary>
    private Font currentLanguageFont;

    //--- Enut Text ---
    // GUI Text
    [Header("GUI Text")]
    public Text guiScore;
    public Text guiHiScore;
    public Text guiBlockMode;

    // Game Mode Menu
    public Text menuTitleGameMode;

    // Help Menu
    public Text menuTitleHelp;

    // Achievements Menu
    public Text menuTitleAchievements;

    // Game Settings Menu Text
    [Header("Menu Text")]
    public Text menuTitleGameSettings;
    public Text menuTextNumColors;
    public Text menuTextUnlockHint;
    /// <summary>
    /// Both fields receive the same "menuTextAD" string in ChangeLanguage.
    /// </summary>
    public Text menuTextAD, menuTextADicon;
    public Text menuTextHighscoresandRecords;
    public Text menuTextModeHighscoreBlock;
    public Text menuTextAchievementHints;
    public Text menuTextVolume;
    public Text menuTextAnimationDelay;
    public Text menuTextGameBoard;
    public Text menuTextGameBoardNone;
    public Text menuTextGameBoardWarp;
    public Text menuTextGameBoardBlock;
    public Text menuTextBackgroundColor;
    public Text menuTextBackgroundWhite;
    public Text menuTextBackgroundBlack;
    public Text menuTextColorScheme;
    public Text menuTextColorSchemeClassic;
    public Text menuTextColorSchemeSoft;
    public Text menuTextColorSchemeTropical;
    public Text menuTextVersionText;

    // Help Menu Text
    [Header("Help Menu Text")]
    public Text menuTextHelpDetails1;
    public Text menuTextHelpDetails2;
    public Text menuTextHelpDetails3;
    public Text menuTextHelpDetails4;
    public Text menuTextHelpDetails5;
    public Text menuTextHelpDetails6;

    // Windows
    [Header("Windows")]
    public Text windowResume;
    public Text windowReset;
    public Text windowQuit;
    public Text windowAchievement;
    public Text windowUnlocked;
    public Text windowGameOver;
    public Text windowADLoading;
    public Text windowADTired;
    public Text windowADSuggestPurchase;

    // Buttons
    [Header("Buttons")]
    public Text buttonConnectWithFacebook;
    public Text buttonTutorial;
    public Text buttonAdvanced;
    public Text buttonTipsStrats;
    public Text buttonRemoveADs;
    public Text buttonRestore;
    public Text buttonRestoreSettingsMenu;
    public Text buttonYesResume;
    public Text buttonNoResume;
    public Text buttonOKQuit;
    public Text buttonCancelQuit;
    public Text buttonOKReset;
    public Text buttonCancelReset;
    public Text buttonFacebookLogin;
    public Text buttonSocialLogin;
    public Text buttonLanguage;
    public Text buttonStartLanguage;
    public Text buttonSupport;
    public Text buttonWebsite;
    public Text buttonCredits;
    public Text buttonExtraAction;
    public Text buttonExtraClose;
    public Text buttonStart;

    // Tabs
    [Header("Tabs")]
    public Text tabHighscores;
    public Text tabGlobal;

    // Extra Info Window
    [Header("Extra Info Window")]
    public Text extraTitle;
    public Text extraInfo;

    // Tutorial
    [Header("Tutorial")]
    public Text tutorialTitle;
    public Text tutorialSkip;
    public Text tutorialMessage01;
    public Text tutorialMessage02;
    public Text tutorialMessage03;
    public Text tutorialMessage04;
    public Text tutorialMessage05;
    public Text tutorialMessage06;
    public Text tutorialMessage07;
    public Text tutorialMessage08;
    public Text tutorialMessage09;
    public Text tutorialMessage10;
    public Text tutorialMessage11;
    public Text tutorialMessage12;
    public Text tutorialMessage13;
    public Text tutorialMessage14;

    // Tours
    [Header("Tours")]
    public Text tourMessage01;
    public Text tourMessage02;
    public Text tourButton01;
    public Text tourButton02;


    // Goals
    [Header("Goals")]
    public Text goalText;

    // Highscores
    [Header("Highscores")]
    public Text highscoresGooglePlay;
    public Text highscoresMode;
    public Text highscoresDaily;
    public Text highscoresWeekly;
    public Text highscoresAllTime;
    public Text highscoresPlayer;
    public Text highscoresTop;
    public Text highscoresBlockMode03;
    public Text highscoresBlockMode04;
    public Text highscoresBlockMode05;
    public Text highscoresBlockMode06;
    public Text highscoresBlockMode07;

    // Highscore Popup
    [Header("Highscore Popup")]
    public Text highscoreNewText;
    public Text highscoreHighscoreText;
    public Text highscoreAchievementShare;
    public Text highscoreShareDefault;
    public Text highscoreShareIncludeLink;
    public Text highscoreShareButton;
    public Text highscoreCloseButton;

    // Facebook Popup
    [Header("Facebook Popup")]
    public Text facebookConfirmPost;
    public Text facebookPostButton;
    public Text facebookCancelButton;
    public Text facebookPostResult;
    public Text facebookOKButton;
    public Text facebookShareSuggest;

    // Relevant variables
    public GameObject gameController;

    // Methods

    void Awake()
    {
    }

    // Reads from the Language XML file to load the Hashtable with the given language's words and phrases.
    private int SetLanguage(LANGUAGE setLanguage)
    {
        // Maps the enum to the name of a child element under the XML root, for example
        // LANGUAGE.KOREAN to <Korean>. A value outside these three cases leaves lang null.
        string lang = null;

        switch (setLanguage)
        {
            case LANGUAGE.ENGLISH:
                lang = "English";
                break;
            case LANGUAGE.JAPANESE:
                lang = "Japanese";
                break;
            case LANGUAGE.KOREAN:
                lang = "Korean";
                break;
        }

        // The resource is loaded and parsed again on every call, and the table keeps only the one
        // language just read.
        TextAsset textAsset = (TextAsset)Resources.Load("languages", typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        int wordCount = 0;
        // The table is replaced before the language node is looked up. If the lookup fails, the
        // previous strings are already gone, and every later GetText returns the placeholder until
        // a load succeeds.
        textValues = new Hashtable();
        // SelectSingleNode takes an XPath expression; a plain name matches only a direct child of
        // the root element.
        XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(lang);
        if (node != null)
        {
            // Each child of the language node is cast to XmlElement, so a comment or other
            // non-element child makes the cast throw. Hashtable.Add throws on a repeated key, so
            // name attributes must be unique within one language.
            foreach (XmlElement word in node)
            {
                wordCount++;
                textValues.Add(word.GetAttribute("name"), word.InnerText);
            }
        }
        else
        {
            Debug.Log("LanguageController: XML file did not contain language: " + setLanguage.ToString());
            // -2 marks a missing language node. ChangeLanguage treats any non-zero result as
            // failure and does not look at the value.
            return -2;
        }

        Debug.Log("LanguageController: Loaded " + setLanguage.ToString() + " successfully with " + wordCount + " words.");

        // The font is chosen only after the table has loaded, so a failed load above leaves
        // currentLanguageFont unchanged here.
        switch (setLanguage)
        {
            case LANGUAGE.ENGLISH:
                currentLanguageFont = englishFont;
                break;
            case LANGUAGE.JAPANESE:
                currentLanguageFont = japaneseFont;
                break;
            case LANGUAGE.KOREAN:
                currentLanguageFont = koreanFont;
                break;
        }
        return 0;
    }

    /// <summary>
    /// Takes an int so a UI button event can pass 0 for English, 1 for Japanese or 2 for Korean;
    /// any other code does nothing. The font set here stays even when ChangeLanguage then fails.
    /// </summary>
    public void ChangeLanguageViaButton(int languageCode)
    {
        switch (languageCode)
        {
            case 0:
                currentLanguageFont = englishFont;
                ChangeLanguage(LANGUAGE.ENGLISH);
                break;
            case 1:
                currentLanguageFont = japaneseFont;
                ChangeLanguage(LANGUAGE.JAPANESE);
                break;
            case 2:
                currentLanguageFont = koreanFont;
                ChangeLanguage(LANGUAGE.KOREAN);
                break;
        }
    }

    /// <summary>
    /// Returns -1 without touching any label when the load fails, and 0 after rewriting all of
    /// them.
    /// </summary>
    public int ChangeLanguage(LANGUAGE newLanguage)
    {
        if (SetLanguage(newLanguage) != 0)
        {
            Debug.Log("LanguageController: Change Language failed: " + newLanguage.ToString());
            return -1;
        }
        else
        {
            language = newLanguage;
        }

        // GUI Text
        guiScore.text = GetText("guiScore");
        // Text and font are set together for each label, so once its turn comes no label keeps new
        // text in the previous font. The same pair repeats for every label below.
        guiScore.font = currentLanguageFont;
        guiHiScore.text = GetText("guiHiScore");
        guiHiScore.font = currentLanguageFont;
        // The value of numBlockType is written in front of the looked-up string; a value of 5
        // gives "5" followed by the stored text.
        guiBlockMode.text = gameController.GetComponent<GameController>().numBlockType + GetText("guiBlockMode");
        guiBlockMode.font = currentLanguageFont;

        // Game Mode Menu
        menuTitleGameMode.text = GetText("menuTitleGameMode");
        menuTitleGameMode.font = currentLanguageFont;

        // Help Menu
        menuTitleHelp.text = GetText("menuTitleHelp");
        menuTitleHelp.font = currentLanguageFont;

        // Achievements Menu
        menuTitleAchievements.text = GetText("menuTitleAchievements");
        menuTitleAchievements.font = currentLanguageFont;

        // Game Settings Menu Text
        menuTitleGameSettings.text = GetText("menuTitleGameSettings");
        menuTitleGameSettings.font = currentLanguageFont;
        menuTextNumColors.text = GetText("menuTextNumColors");
        menuTextNumColors.font = currentLanguageFont;
        menuTextUnlockHint.text = GetText("menuTextUnlockHint");
        menuTextUnlockHint.font = currentLanguageFont;
        menuTextAD.text = GetText("menuTextAD");
        menuTextAD.font = currentLanguageFont;
        menuTextADicon.text = GetText("menuTextAD");
        menuTextADicon.font = currentLanguageFont;
        menuTextHighscoresandRecords.text = GetText("menuTextHighscoresandRecords");
        menuTextHighscoresandRecords.font = currentLanguageFont;
        menuTextModeHighscoreBlock.text = GetText("menuTextModeHighscoreBlock");
        menuTextModeHighscoreBlock.font = currentLanguageFont;
        menuTextAchievementHints.text = GetText("menuTextAchievementHints");
        menuTextAchievementHints.font = currentLanguageFont;
        menuTextVolume.text = GetText("menuTextVolume");
        menuTextVolume.font = currentLanguageFont;
        menuTextAnimationDelay.text = GetText("menuTextAnimationDelay");
        menuTextAnimationDelay.font = currentLanguageFont;
        menuTextGameBoard.text = GetText("menuTextGameBoard");
        menuTextGameBoard.font = currentLanguageFont;
        menuTextGameBoardNone.text = GetText("menuTextGameBoardNone");
        menuTextGameBoardNone.font = currentLanguageFont;
        menuTextGameBoardWarp.text = GetText("menuTextGameBoardWarp");
        menuTextGameBoardWarp.font = currentLanguageFont;
        menuTextGameBoardBlock.text = GetText("menuTextGameBoardBlock");
        menuTextGameBoardBlock.font = currentLanguageFont;
        menuTextBackgroundColor.text = GetText("menuTextBackgroundColor");
        menuTextBackgroundColor.font = currentLanguageFont;
        menuTextBackgroundWhite.text = GetText("menuTextBackgroundWhite");
        menuTextBackgroundWhite.font = currentLanguageFont;
        menuTextBackgroundBlack.text = GetText("menuTextBackgroundBlack");
        menuTextBackgroundBlack.font = currentLanguageFont;
        menuTextColorScheme.text = GetText("menuTextColorScheme");
        menuTextColorScheme.font = currentLanguageFont;
        menuTextColorSchemeClassic.text = GetText("menuTextColorSchemeClassic");
        menuTextColorSchemeClassic.font = currentLanguageFont;
        menuTextColorSchemeSoft.text = GetText("menuTextColorSchemeSoft");
        menuTextColorSchemeSoft.font = currentLanguageFont;
        menuTextColorSchemeTropical.text = GetText("menuTextColorSchemeTropical");
        menuTextColorSchemeTropical.font = currentLanguageFont;
        // Application.version, the player's version setting, is appended, so the stored string
        // holds only the label that comes before it.
        menuTextVersionText.text = GetText("menuTextVersionText") + Application.version;
        menuTextVersionText.font = currentLanguageFont;

        // Help Menu Text
        menuTextHelpDetails1.text = GetText("menuTextHelpDetails1");
        menuTextHelpDetails1.font = currentLanguageFont;
        menuTextHelpDetails2.text = GetText("menuTextHelpDetails2");
        menuTextHelpDetails2.font = currentLanguageFont;
        menuTextHelpDetails3.text = GetText("menuTextHelpDetails3");
        menuTextHelpDetails3.font = currentLanguageFont;
        menuTextHelpDetails4.text = GetText("menuTextHelpDetails4");
        menuTextHelpDetails4.font = currentLanguageFont;
        menuTextHelpDetails5.text = GetText("menuTextHelpDetails5");
        menuTextHelpDetails5.font = currentLanguageFont;
        menuTextHelpDetails6.text = GetText("menuTextHelpDetails6");
        menuTextHelpDetails6.font = currentLanguageFont;

        // Windows
        windowResume.text = GetText("windowResume");
        windowResume.font = currentLanguageFont;
        windowReset.text = GetText("windowReset");
        windowReset.font = currentLanguageFont;
        windowQuit.text = GetText("windowQuit");
        windowQuit.font = currentLanguageFont;
        windowAchievement.text = GetText("windowAchievement");
        windowAchievement.font = currentLanguageFont;
        windowUnlocked.text = GetText("windowUnlocked");
        windowUnlocked.font = currentLanguageFont;
        windowGameOver.text = GetText("windowGameOver");
        windowGameOver.font = currentLanguageFont;
        windowADLoading.text = GetText("windowADLoading");
        windowADLoading.font = currentLanguageFont;
        windowADTired.text = GetText("windowADTired");
        windowADTired.font = currentLanguageFont;
        // The key here does not follow the field name; it is windowADSuggestRemove.
        windowADSuggestPurchase.text = GetText("windowADSuggestRemove");
        windowADSuggestPurchase.font = currentLanguageFont;

        // Buttons
        buttonTutorial.text = GetText("buttonTutorial");
        buttonTutorial.font = currentLanguageFont;
        buttonAdvanced.text = GetText("buttonAdvanced");
        buttonAdvanced.font = currentLanguageFont;
        buttonTipsStrats.text = GetText("buttonTipsStrats");
        buttonTipsStrats.font = currentLanguageFont;
        buttonRemoveADs.text = GetText("buttonRemoveADs");
        buttonRemoveADs.font = currentLanguageFont;
        buttonRestore.text = GetText("buttonRestore");
        buttonRestore.font = currentLanguageFont;
        buttonRestoreSettingsMenu.text = GetText("buttonRestore");
        buttonRestoreSettingsMenu.font = currentLanguageFont;
        // Yes, No, OK and Cancel come from shared keys, so the resume, quit and reset dialogs show
        // identical button text.
        buttonYesResume.text = GetText("buttonYes");
        buttonYesResume.font = currentLanguageFont;
        buttonNoResume.text = GetText("buttonNo");
        buttonNoResume.font = currentLanguageFont;
        buttonOKQuit.text = GetText("buttonOK");
        buttonOKQuit.font = currentLanguageFont;
        buttonCancelQuit.text = GetText("buttonCancel");
        buttonCancelQuit.font = currentLanguageFont;
        buttonOKReset.text = GetText("buttonOK");
        buttonOKReset.font = currentLanguageFont;
        buttonCancelReset.text = GetText("buttonCancel");
        buttonCancelReset.font = currentLanguageFont;
        buttonFacebookLogin.text = GetText("buttonFacebookLogin");
        buttonFacebookLogin.font = currentLanguageFont;
        // The social login button reuses the Facebook login key.
        buttonSocialLogin.text = GetText("buttonFacebookLogin");
        buttonSocialLogin.font = currentLanguageFont;
        buttonLanguage.text = GetText("buttonLanguage");
        buttonLanguage.font = currentLanguageFont;
        buttonSupport.text = GetText("buttonSupport");
        buttonSupport.font = currentLanguageFont;
        buttonWebsite.text = GetText("buttonWebsite");
        buttonWebsite.font = currentLanguageFont;
        buttonCredits.text = GetText("buttonCredits");
        buttonCredits.font = currentLanguageFont;
        // Read from the shared "buttonClose" key.
        buttonExtraClose.text = GetText("buttonClose");
        buttonExtraClose.font = currentLanguageFont;
        buttonStart.text = GetText("buttonStart");
        buttonStart.font = currentLanguageFont;
        buttonStartLanguage.text = GetText("buttonStartLanguage");
        buttonStartLanguage.font = currentLanguageFont;

        // Tabs
        tabHighscores.text = GetText("tabHighscores");
        tabHighscores.font = currentLanguageFont;
        tabGlobal.text = GetText("tabGlobal");
        tabGlobal.font = currentLanguageFont;

        // Tutorial
        tutorialTitle.text = GetText("tutorialTitle");
        tutorialTitle.font = currentLanguageFont;
        tutorialSkip.text = GetText("tutorialSkip");
        tutorialSkip.font = currentLanguageFont;
        tutorialMessage01.text = GetText("tutorialMessage01");
        tutorialMessage01.font = currentLanguageFont;
        tutorialMessage02.text = GetText("tutorialMessage02");
        tutorialMessage02.font = currentLanguageFont;

        tutorialMessage03.text = GetText("tutorialMessage03");
        tutorialMessage03.font = currentLanguageFont;
        tutorialMessage04.text = GetText("tutorialMessage04");
        tutorialMessage04.font = currentLanguageFont;

        tutorialMessage05.text = GetText("tutorialMessage05");
        tutorialMessage05.font = currentLanguageFont;
        tutorialMessage06.text = GetText("tutorialMessage06");
        tutorialMessage06.font = currentLanguageFont;

        tutorialMessage07.text = GetText("tutorialMessage07");
        tutorialMessage07.font = currentLanguageFont;
        tutorialMessage08.text = GetText("tutorialMessage08");
        tutorialMessage08.font = currentLanguageFont;

        tutorialMessage09.text = GetText("tutorialMessage09");
        tutorialMessage09.font = currentLanguageFont;
        tutorialMessage10.text = GetText("tutorialMessage10");
        tutorialMessage10.font = currentLanguageFont;

        tutorialMessage11.text = GetText("tutorialMessage11");
        tutorialMessage11.font = currentLanguageFont;
        tutorialMessage12.text = GetText("tutorialMessage12");
        tutorialMessage12.font = currentLanguageFont;

        tutorialMessage13.text = GetText("tutorialMessage13");
        tutorialMessage13.font = currentLanguageFont;
        tutorialMessage14.text = GetText("tutorialMessage14");
        tutorialMessage14.font = currentLanguageFont;

        // Extra Info Window
        extraTitle.text = GetText("extraTitleLanguage");
        extraTitle.font = currentLanguageFont;
        extraInfo.text = GetText("extraTextLanguage");
        extraInfo.font = currentLanguageFont;

        // Tours
        tourMessage01.text = GetText("tourMessage01");
        tourMessage01.font = currentLanguageFont;
        tourMessage02.text = GetText("tourMessage02");
        tourMessage02.font = currentLanguageFont;
        tourButton01.text = GetText("tourButton01");
        tourButton01.font = currentLanguageFont;
        tourButton02.text = GetText("tourButton02");
        tourButton02.font = currentLanguageFont;

        // Goals
        goalText.text = GetText("goalPart01") + StaticFunctions.CalculateGoalBlock(gameController.GetComponent<GameController>().numBlockType) + GetText("goalPart02");
        goalText.font = currentLanguageFont;

        // Highscores
        highscoresGooglePlay.text = GetText("highScoresGooglePlay");
        highscoresGooglePlay.font = currentLanguageFont;

        highscoresMode.text = GetText("highScoresMode");
        highscoresMode.font = currentLanguageFont;
        highscoresDaily.text = GetText("highScoresDaily");
        highscoresDaily.font = currentLanguageFont;
        highscoresWeekly.text = GetText("highScoresWeekly");
        highscoresWeekly.font = currentLanguageFont;
        highscoresAllTime.text = GetText("highScoresAllTime");
        highscoresAllTime.font = currentLanguageFont;
        highscoresPlayer.text = GetText("highScoresPlayer");
        highscoresPlayer.font = currentLanguageFont;
        highscoresTop.text = GetText("highScoresTop");
        highscoresTop.font = currentLanguageFont;

        // All five block-mode labels receive the same string.
        highscoresBlockMode03.text = GetText("highScoresBlockMode");
        highscoresBlockMode03.font = currentLanguageFont;
        highscoresBlockMode04.text = GetText("highScoresBlockMode");
        highscoresBlockMode04.font = currentLanguageFont;
        highscoresBlockMode05.text = GetText("highScoresBlockMode");
        highscoresBlockMode05.font = currentLanguageFont;
        highscoresBlockMode06.text = GetText("highScoresBlockMode");
        highscoresBlockMode06.font = currentLanguageFont;
        highscoresBlockMode07.text = GetText("highScoresBlockMode");
        highscoresBlockMode07.font = currentLanguageFont;

        // Highscore Popup
        highscoreNewText.text = GetText("newHighscoreNew");
        highscoreNewText.font = currentLanguageFont;
        highscoreHighscoreText.text = GetText("newHighscoreHighscore");
        highscoreHighscoreText.font = currentLanguageFont;
        highscoreAchievementShare.text = GetText("newHighscoreShareMessage");
        highscoreAchievementShare.font = currentLanguageFont;
        highscoreShareDefault.text = GetText("newHighscoreTempMessage");
        highscoreShareDefault.font = currentLanguageFont;
        // From here on some labels use the font-size overload, which also sets the font itself.
        // With base 12, this label gets 12 in English and Korean and 10 in Japanese.
        GetText("newHighscoreShareIncludeLink", highscoreShareIncludeLink, 12);
        GetText("newHighscoreFacebookShare", highscoreShareButton);
        GetText("newHighscoreClose", highscoreCloseButton);

        // Facebook Popup
        GetText("facebookShareConfirm", facebookConfirmPost, 24);
        GetText("facebookSharePostButton", facebookPostButton, 17);
        // Here extraFontSizeReduction is 2 and the Korean reduction stays 0: English 17, Japanese
        // 17 - 2 - 2 = 13, Korean 17.
        GetText("facebookShareCancelButton", facebookCancelButton, 17, 2);
        facebookPostResult.text = GetText("facebookSharePostResultTitle");
        facebookPostResult.font = currentLanguageFont;
        GetText("facebookShareOKButton", facebookOKButton, 17);
        GetText("facebookShareSuggestLink", facebookShareSuggest, 11);

        return 0;
    }

    // Returns the value of the txt code passed in
    public string GetText(string textCode)
    {
        // A missing key is logged and yields ":)", which shows on screen instead of throwing.
        if (!textValues.ContainsKey(textCode))
        {
            Debug.Log("Could not load text labled: " + textCode);
            return ":)";
        }
        return (string)textValues[textCode];
    }

    /// <summary>
    /// On a missing key only the text is replaced; the font is left as it was.
    /// </summary>
    public void GetText(string textCode, Text textObject)
    {
        if (!textValues.ContainsKey(textCode))
        {
            Debug.Log("Could not load text labled: " + textCode);
            textObject.text = ":)";
            return;
        }
        textObject.text = (string)textValues[textCode];
        textObject.font = currentLanguageFont;
    }
    
    /// <summary>
    /// With the flag set, the size is 24 for English and 20 for Japanese or Korean; without it, 24
    /// in every language. A missing key changes neither font nor size.
    /// </summary>
    public void GetText(string textCode, Text textObject, bool useLanguageBasedFontSize)
    {
        if (!textValues.ContainsKey(textCode))
        {
            Debug.Log("Could not load text labled: " + textCode);
            textObject.text = ":)";
            return;
        }
        textObject.text = (string)textValues[textCode];
        textObject.font = currentLanguageFont;
        
        if (useLanguageBasedFontSize)
        {
            switch (language)
            {
                case LANGUAGE.ENGLISH:
                    textObject.fontSize = 24;
                    break;
                case LANGUAGE.JAPANESE:
                    textObject.fontSize = 20;
                    break;
                case LANGUAGE.KOREAN:
                    textObject.fontSize = 20;
                    break;
            }
        }
        else
        {
            textObject.fontSize = 24;
        }
    }

    /// <summary>
    /// Size is derived from baseFontSize. English uses it as given, Japanese subtracts 2 plus
    /// extraFontSizeReduction, and Korean subtracts secondaryFontSizeReducation only. With base 17
    /// and reductions 3 and 1, that gives 17, 12 and 16.
    /// </summary>
    public void GetText(string textCode, Text textObject, int baseFontSize, int extraFontSizeReduction = 0, int secondaryFontSizeReducation = 0)
    {
        if (!textValues.ContainsKey(textCode))
        {
            Debug.Log("Could not load text labled: " + textCode);
            textObject.text = ":)";
            return;
        }
        textObject.text = (string)textValues[textCode];
        textObject.font = currentLanguageFont;

        switch (language)
        {
            case LANGUAGE.ENGLISH:
                textObject.fontSize = baseFontSize;
                break;
            case LANGUAGE.JAPANESE:
                textObject.fontSize = baseFontSize - 2 - extraFontSizeReduction;
                break;
            case LANGUAGE.KOREAN:
                textObject.fontSize = baseFontSize - secondaryFontSizeReducation;
                break;
        }
    }


    /// <summary>
    /// preText is placed before the looked-up string and is used as given, without a lookup.
    /// </summary>
    public void GetText(string textCode, Text textObject, string preText)
    {
        if (!textValues.ContainsKey(textCode))
        {
            Debug.Log("Could not load text labled: " + textCode);
            textObject.text = ":)";
            return;
        }
        textObject.text = preText + (string)textValues[textCode];
        textObject.font = currentLanguageFont;
    }

    /// <summary>
    /// Both keys are checked before anything is written, so a missing one leaves only the
    /// placeholder and the font unchanged. midText is inserted between the two strings as given.
    /// </summary>
    public void GetDoubleText(string textCode1, string textCode2, Text textObject, string midText)
    {
        if (!textValues.ContainsKey(textCode1))
        {
            Debug.Log("Could not load text labled: " + textCode1);
            textObject.text = ":)";
            return;
        }
        if (!textValues.ContainsKey(textCode2))
        {
            Debug.Log("Could not load text labled: " + textCode2);
            textObject.text = ":)";
            return;
        }
        textObject.text = (string)textValues[textCode1] + midText + (string)textValues[textCode2];
        textObject.font = currentLanguageFont;
    }

    /// <summary>
    /// Unlike the Text overload, a null midText also returns the placeholder here; in C#
    /// concatenation a null would otherwise act as an empty string.
    /// </summary>
    public string GetDoubleText(string textCode1, string textCode2, string midText)
    {
        if (!textValues.ContainsKey(textCode1))
        {
            Debug.Log("Could not load text labled: " + textCode1);
            return ":)";
        }
        if (!textValues.ContainsKey(textCode2))
        {
            Debug.Log("Could not load text labled: " + textCode2);
            return ":)";
        }
        if (midText == null)
        {
            Debug.Log("Null midtext provided.");
            return ":)";
        }
        return (string)textValues[textCode1] + midText + (string)textValues[textCode2];
    }

}
