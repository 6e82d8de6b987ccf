// The start's scene: what a Unity scene file would hold, built from the game's real classes. One
// GameObject per controller and panel, fields wired as the Inspector would, buttons wired to their
// handlers; InitializationManager's object is activated last, as a script execution order would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's object tree in code, runs it, and reports what it shows: Build and BuildAdTest
/// wire every component under one inactive root, Start switches the root on and then the
/// initialization object, Tap presses an active object by name, and Screen prints the visible
/// texts. Program calls Build or BuildAdTest once, then Start, then alternates Tap or Host.Run with
/// Screen. Wiring follows one order throughout: explicit references are set first, then Fill gives
/// every still-null plain UI field a child object. Set writes fields by name, private ones
/// included, and LanguageController ends up sharing most Text components with the panels that hold
/// them.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Parent of every object in the scene; Screen treats each of its direct children as one panel.
    /// </summary>
    public GameObject root;
    /// <summary>
    /// Built inactive under the root, so it wakes only when Start switches it on after the root; it
    /// stays null in the ad test scene.
    /// </summary>
    public GameObject initializationObject;
    public GameController gameController;
    public LanguageController languageController;
    public GoogleController googleController;
    public FacebookController facebookController;
    public Purchaser purchaser;
    public AudioManager audioManager;
    public Camera mainCamera;
    public CameraWindowScript cameraWindow;
    public GameBoardScript gameBoard;
    public LoadingPanelController loadingPanel;
    public AdPanelController adPanel;
    public TourScript tour;
    public TutorialScript tutorial;
    public GameModeManager gameModeManager;
    /// <summary>
    /// Index 0 is the training card; indices 1 to 5 are Card3 to Card7.
    /// </summary>
    public GameModeCard[] cards = new GameModeCard[6];
    public GenericConfirmationWindow confirmationWindow;
    public InvalidCommand invalidCommand;
    public GearAnimator gear;
    public TiredOfADsPopup tiredOfADsPopup;
    public HelpPanelScript helpPanel;
    public HintButtonController hintButton;
    public ExtraInfoPanelScript extraInfo;
    public PlayerScoreListController scoreList;
    /// <summary>
    /// Rows for block modes 3 to 7; the same array is handed to GoogleController.ownRecordItems.
    /// </summary>
    public PlayerItemController[] ownRecords = new PlayerItemController[5];
    public MetaBoardCreator metaBoard;
    public UnityAds unityAds;

    /// <summary>
    /// How many entries of Application.OpenedURLs and GUIUtility.Copied Screen has already printed,
    /// so each call reports only the entries added since the last one.
    /// </summary>
    private int _urlsShown, _copiesShown;

    /// <summary>
    /// Returns with the root still inactive, so nothing is awake until Start. Fill only touches
    /// null fields, so every explicit assignment to a component must come before that component's
    /// Fill call, or Fill makes a placeholder that the assignment then orphans.
    /// </summary>
    public static GameScene Build()
    {
        GameScene s = new GameScene();
        s.root = new GameObject("Scene");
        // Deactivating the root first keeps every component added below from running Awake while
        // its fields are still empty.
        s.root.SetActive(false);
        Transform r = s.root.transform;

        GameObject cam = Obj("Main Camera", r);
        // The tag lets lookups by the MainCamera tag, such as Camera.main, find this camera.
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        s.mainCamera = cam.AddComponent<Camera>();
        s.cameraWindow = cam.AddComponent<CameraWindowScript>();
        s.cameraWindow.mainCamera = s.mainCamera;

        GameObject board = Obj("GameBoard", r);
        s.gameBoard = board.AddComponent<GameBoardScript>();
        s.gameBoard.mainCamera = s.mainCamera;
        Obj("GameBoard.image", board.transform).AddComponent<SpriteRenderer>().sprite = new Sprite("Board", 8.3f, 8.3f);

        GameController gc = s.gameController = Obj("GameController", r).AddComponent<GameController>();
        LanguageController lc = s.languageController = Obj("LanguageController", r).AddComponent<LanguageController>();
        GoogleController google = s.googleController = Obj("GoogleController", r).AddComponent<GoogleController>();
        s.facebookController = Obj("FacebookController", r).AddComponent<FacebookController>();
        s.facebookController.gameController = gc;
        s.purchaser = Obj("IAP", r).AddComponent<Purchaser>();
        s.audioManager = Obj("AudioManager", r).AddComponent<AudioManager>();
        s.audioManager.audioSource = s.audioManager.gameObject.AddComponent<AudioSource>();
        // One clip per enum name, in declaration order, which is what AudioManager.PlaySound
        // relies on when it indexes clips by (int)clip: DROP_SOUND is 2, so it plays clips[2], the
        // clip named "DROP_SOUND".
        s.audioManager.clips = Enum.GetNames(typeof(AUDIO_CLIP)).Select(n => new AudioClip(n)).ToArray();

        lc.englishFont = new Font("English");
        lc.japaneseFont = new Font("Japanese");
        lc.koreanFont = new Font("Korean");
        // LanguageController takes the controller's GameObject, while GameController takes the
        // LanguageController component itself.
        lc.gameController = gc.gameObject;
        gc.languageController = lc;
        gc.audioManager = s.audioManager;
        gc.purchaser = s.purchaser;
        gc.blockLayer = Obj("Blocks", r);

        // The game's screen
        Transform hud = Obj("HUD", r).transform;
        // LanguageController gets the caption labels and GameController gets the value labels
        // beside them.
        lc.guiScore = Label("HUD.scoreLabel", hud);
        gc.scoreText = Label("HUD.score", hud);
        lc.guiHiScore = Label("HUD.highScoreLabel", hud);
        gc.highScoreText = Label("HUD.highScore", hud);
        lc.guiBlockMode = Label("HUD.blockMode", hud);
        lc.goalText = Label("HUD.goal", hud);

        GameObject hint = Obj("HUD.hint", hud);
        s.hintButton = hint.AddComponent<HintButtonController>();
        s.hintButton.buttonTransform = hint.transform;
        s.hintButton.shakeDistance = 10f;
        s.hintButton.shakeIntervals = 0.1f;
        s.hintButton.numberOfShakes = 4;
        s.hintButton.timeDelayBeforeShake = 0.5f;
        s.hintButton.hintReadyObject = Obj("HUD.hintReady", hint.transform);
        s.hintButton.hintReadyAnimator = s.hintButton.hintReadyObject.AddComponent<Animator>();

        // Gear menu and the remove-ads offer beside it
        GameObject gearButton = Obj("Gear", hud);
        s.gear = gearButton.AddComponent<GearAnimator>();
        s.gear.ani = gearButton.AddComponent<Animator>();
        s.gear.gameControllerObject = gc.gameObject;
        gearButton.AddComponent<Button>().onClick.AddListener(s.gear.PlayAnimation);
        // The menu starts closed; the gear's Animator and GearMenuOpenScripts share this one
        // Animator.
        GameObject gearMenu = Obj("GearMenu", r, false);
        s.gear.aniPanel = gearMenu.AddComponent<Animator>();
        GearMenuOpenScripts gearScripts = gearMenu.AddComponent<GearMenuOpenScripts>();
        gearScripts.ani = s.gear.aniPanel;
        gearScripts.gear = gearButton;

        GameObject tired = Obj("TiredOfADs", r);
        s.tiredOfADsPopup = tired.AddComponent<TiredOfADsPopup>();
        s.tiredOfADsPopup.popup = Obj("TiredOfADs.popup", tired.transform, false);
        lc.windowADTired = Label("TiredOfADs.title", s.tiredOfADsPopup.popup.transform);
        lc.windowADSuggestPurchase = Label("TiredOfADs.text", s.tiredOfADsPopup.popup.transform);
        // The popup is inactive, so the label has to be looked up with includeInactive true, or
        // GetComponentInChildren would return null. The button gets no click listener.
        lc.buttonRemoveADs = Btn("TiredOfADs.removeADs", s.tiredOfADsPopup.popup.transform, null).GetComponentInChildren<Text>(true);
        // Set is needed because this field is not public.
        Set(s.gear, "_tiredOfADsPopUpController", s.tiredOfADsPopup);

        // Loading panel
        GameObject loading = Obj("LoadingPanel", r);
        LoadingPanelController lp = s.loadingPanel = loading.AddComponent<LoadingPanelController>();
        lp.languageController = lc;
        lp.panelAnimator = loading.AddComponent<Animator>();
        lp.loadingBar = Obj("LoadingPanel.bar", loading.transform).AddComponent<SpriteRenderer>();
        lp.tipImageSprites = new[] { new Sprite("Tip1", 1, 1), new Sprite("Tip2", 1, 1), new Sprite("Tip3", 1, 1) };
        lp.tipImageTextCodes = new[] { "loadingTip01", "loadingTip02", "loadingTip03" };
        // Runs after panelAnimator and loadingBar are assigned, so Fill keeps those two and
        // creates only the remaining parts.
        Fill(lp);
        gc.loadingPanelController = lp;

        // Rewarded-ad panel
        GameObject adObject = Obj("AdPanel", r);
        AdPanelController ad = s.adPanel = adObject.AddComponent<AdPanelController>();
        // Fill has to run first: it creates retryButton and cancelButton, and the next two lines
        // would throw on null buttons without it.
        Fill(ad);
        ad.retryButton.onClick.AddListener(ad.ButtonRetry);
        ad.cancelButton.onClick.AddListener(ad.ButtonCancel);
        lc.windowADLoading = Label("AdPanel.title", adObject.transform);
        gc.adPanelController = ad;

        // First-launch tour
        GameObject tourObject = Obj("Tour", r);
        TourScript tour = s.tour = tourObject.AddComponent<TourScript>();
        tour.gearBackdrop = Obj("Tour.gearBackdrop", tourObject.transform);
        tour.gearBackdrop.AddComponent<Animator>();
        tour.buttonBackdrop = Obj("Tour.buttonBackdrop", tourObject.transform);
        tour.buttonBackdrop.AddComponent<Animator>();
        // Both buttons advance the tour through the same handler.
        tour.nextButton = Btn("Tour.next", tourObject.transform, tour.AdvanceState);
        tour.endButton = Btn("Tour.end", tourObject.transform, tour.AdvanceState);
        // Creates arrow01, arrow02 and the message labels as children named like "Tour.arrow01",
        // which the following lines then extend and share.
        Fill(tour);
        tour.arrow01.gameObject.AddComponent<TourArrow1OffsetScript>();
        tour.arrow02.gameObject.AddComponent<TourArrow2OffsetScript>();
        lc.tourMessage01 = tour.message01;
        lc.tourMessage02 = tour.message02;
        lc.tourButton01 = tour.nextButton.GetComponentInChildren<Text>(true);
        lc.tourButton02 = tour.endButton.GetComponentInChildren<Text>(true);
        gc.tourScript = tour;

        // Notices
        GameObject confirmObject = Obj("ConfirmationWindow", r);
        GenericConfirmationWindow cw = s.confirmationWindow = confirmObject.AddComponent<GenericConfirmationWindow>();
        Fill(cw);
        // Fill handles only Text, Image, Button, GameObject and Animator fields, so these
        // GenericConfirmationButton fields are still null here and are built by
        // ConfirmationButton.
        cw.confirmButton = ConfirmationButton("ConfirmationWindow.ok", confirmObject.transform);
        cw.cancelButton = ConfirmationButton("ConfirmationWindow.cancel", confirmObject.transform);

        GameObject invalidObject = Obj("InvalidCommand", r);
        s.invalidCommand = invalidObject.AddComponent<InvalidCommand>();
        Set(s.invalidCommand, "languageController", lc);
        Label("InvalidCommand.message", invalidObject.transform);

        // Game-mode panel and its cards
        GameObject modeObject = Obj("GameModePanel", r, false);
        GameModeManager gm = s.gameModeManager = modeObject.AddComponent<GameModeManager>();
        gm.animator = modeObject.AddComponent<Animator>();
        gm.languageControllerObject = lc.gameObject;
        gm.lockedSprite = new Sprite("Locked", 1, 1);
        gm.lockedGridSprite = new Sprite("LockedGrid", 1, 1);
        lc.menuTitleGameMode = Label("GameModePanel.title", modeObject.transform);
        gm.closeButton = Btn("GameModePanel.close", modeObject.transform, () => gm.ExitPanel(true)).gameObject;
        Set(gm, "gameController", gc);
        Set(gm, "_invalidCommand", s.invalidCommand);
        Set(gm, "_genericConfirmationWindow", cw);
        // Cards are named CardTraining, then Card3 to Card7: i = 1 gives "Card3" and i = 5 gives
        // "Card7". Only the continue button gets an Animator, and both buttons are assigned before
        // Fill so Fill leaves them alone.
        for (int i = 0; i < 6; i++)
        {
            string cardName = i == 0 ? "CardTraining" : "Card" + (i + 2);
            GameModeCard card = s.cards[i] = Obj(cardName, modeObject.transform).AddComponent<GameModeCard>();
            card.buttonNewGame = ModeButton(cardName + ".new", card.transform, "buttonNewGame", false);
            card.buttonContinueGame = ModeButton(cardName + ".continue", card.transform, "buttonContinueGame", true);
            Fill(card);
        }
        // The named card fields follow the array order set in the loop above.
        gm.gameCardTutorial = s.cards[0].gameObject;
        gm.gameCard03 = s.cards[1].gameObject;
        gm.gameCard04 = s.cards[2].gameObject;
        gm.gameCard05 = s.cards[3].gameObject;
        gm.gameCard06 = s.cards[4].gameObject;
        gm.gameCard07 = s.cards[5].gameObject;
        gc.gameModeManager = gm;

        Transform gearMenuItems = gearMenu.transform;
        lc.buttonStart = Btn("GearMenu.gameMode", gearMenuItems, () => gc.ShowGameModePanel(false)).GetComponentInChildren<Text>(true);

        // Help panel
        GameObject help = Obj("HelpPanel", r, false);
        s.helpPanel = help.AddComponent<HelpPanelScript>();
        lc.menuTitleHelp = Label("HelpPanel.title", help.transform);
        lc.menuTextHelpDetails1 = Label("HelpPanel.details1", help.transform);
        lc.menuTextHelpDetails2 = Label("HelpPanel.details2", help.transform);
        lc.menuTextHelpDetails3 = Label("HelpPanel.details3", help.transform);
        lc.menuTextHelpDetails4 = Label("HelpPanel.details4", help.transform);
        lc.menuTextHelpDetails5 = Label("HelpPanel.details5", help.transform);
        // One Text serves as both the sixth help detail and the advanced instructions the help
        // panel toggles.
        lc.menuTextHelpDetails6 = s.helpPanel.advancedInstructionText = Label("HelpPanel.advancedText", help.transform);
        lc.buttonAdvanced = Btn("HelpPanel.advanced", help.transform, s.helpPanel.AdvancedButtonFunction).GetComponentInChildren<Text>(true);
        // Closing only deactivates the panel, which also drops its texts from Screen.
        Btn("HelpPanel.close", help.transform, () => help.SetActive(false));
        // Nine block images, each with a TransferColor component, held by GameController rather
        // than by the help panel.
        gc.helpBlocks = new Image[9];
        for (int i = 0; i < 9; i++)
        {
            gc.helpBlocks[i] = Obj("HelpPanel.block" + i, help.transform).AddComponent<Image>();
            gc.helpBlocks[i].gameObject.AddComponent<TransferColor>();
        }
        lc.buttonTipsStrats = Btn("GearMenu.help", gearMenuItems, () => help.SetActive(true)).GetComponentInChildren<Text>(true);

        // Extra info panel and its six pages
        GameObject extra = Obj("ExtraInfo", r);
        ExtraInfoPanelScript e = s.extraInfo = extra.AddComponent<ExtraInfoPanelScript>();
        // The page starts hidden, so every label on it is read with includeInactive true below.
        e.panel = Obj("ExtraInfo.panel", extra.transform, false);
        Transform page = e.panel.transform;
        e.title = lc.extraTitle = Label("ExtraInfo.title", page);
        e.infoText = lc.extraInfo = Label("ExtraInfo.text", page);
        // The language buttons pass indices 0, 1 and 2 for English, Japanese and Korean; their
        // labels are the only ones given text at build time.
        e.langEnglish = Btn("ExtraInfo.english", page, () => lc.ChangeLanguageViaButton(0), "English");
        e.langJapanese = Btn("ExtraInfo.japanese", page, () => lc.ChangeLanguageViaButton(1), "日本語");
        e.langKorean = Btn("ExtraInfo.korean", page, () => lc.ChangeLanguageViaButton(2), "한국어");
        e.actionButton = Btn("ExtraInfo.action", page, e.ActionButton);
        e.closeButton = Btn("ExtraInfo.close", page, e.ClosePanel);
        lc.buttonExtraClose = e.closeButton.GetComponentInChildren<Text>(true);
        e.iapController = s.purchaser.gameObject;
        e.languageManager = lc.gameObject;
        e.facebookManager = s.facebookController.gameObject;
        // pages and pageLabels are parallel arrays: index i names both the gear-menu button and
        // the LanguageController field that receives its label.
        string[] pages = { "facebook", "restore", "language", "support", "website", "credits" };
        string[] pageLabels = { "buttonFacebookLogin", "buttonRestore", "buttonLanguage", "buttonSupport", "buttonWebsite", "buttonCredits" };
        for (int i = 0; i < pages.Length; i++)
        {
            // The copy is required because the lambda would otherwise capture the loop variable
            // itself and every button would call ShowPanel(6); with it, the "restore" button (i =
            // 1) calls ShowPanel(1) and its label goes into lc.buttonRestore.
            int option = i;
            Set(lc, pageLabels[i], Btn("GearMenu." + pages[i], gearMenuItems, () => e.ShowPanel(option)).GetComponentInChildren<Text>(true));
        }

        // Sharing
        GameObject share = Obj("GearMenu.share", gearMenuItems);
        FacebookShareButton shareButton = share.AddComponent<FacebookShareButton>();
        // The controller is set by name before Fill, which then creates the button's remaining
        // plain UI parts.
        Set(shareButton, "facebookController", s.facebookController);
        Fill(shareButton);
        lc.highscoreShareButton = Label("GearMenu.share.label", share.transform);
        GameObject copyLink = Obj("GearMenu.copyLink", gearMenuItems);
        copyLink.AddComponent<CopyLinkToClipboardButton>();
        lc.highscoreShareIncludeLink = Label("GearMenu.copyLink.label", copyLink.transform);

        // Tutorial
        s.tutorial = BuildTutorial(r, gc, lc, google, s.mainCamera, s.audioManager);
        gc.tutorialScript = s.tutorial;

        // Leaderboards, own records and the board of a score
        GameObject holder = Obj("MetaBoardHolder", r);
        holder.tag = "MetaBoard";
        MetaBoardHolder boardHolder = holder.AddComponent<MetaBoardHolder>();
        // The holder only points at the board object; the board itself hangs directly under the
        // root as a separate panel.
        s.metaBoard = BuildMetaBoard(r, gc, lc);
        boardHolder.boardObject = s.metaBoard.gameObject;
        s.scoreList = BuildScoreList(r, s, google, lc);
        // The sign-in label sits on the own-records panel.
        lc.buttonSocialLogin = Label("Highscores.signIn", s.scoreList.highPanel01.transform);

        GameObject unityAds = Obj("UnityAds", r);
        s.unityAds = unityAds.AddComponent<UnityAds>();

        // The settings, achievements and pop-up windows that no job opens hold the other labels.
        Fill(lc, Obj("Menus", r, false).transform, "Menus");

        // Created last and left inactive; Start activates it after the root.
        s.initializationObject = Obj("InitializationManager", r, false);
        InitializationManager init = s.initializationObject.AddComponent<InitializationManager>();
        init.gameController = gc;
        init.googleController = google;
        init.languageController = lc;
        return s;
    }

    /// <summary>The ad test scene: HeyZapTestSceneScript, and a button that shows a Unity Ads video.</summary>
    public static GameScene BuildAdTest()
    {
        // Leaves initializationObject null, so Start only activates the root here.
        GameScene s = new GameScene();
        s.root = new GameObject("Scene");
        s.root.SetActive(false);
        Obj("HeyZapTestScene", s.root.transform).AddComponent<HeyZapTestSceneScript>();
        GameObject unityAds = Obj("UnityAds", s.root.transform);
        s.unityAds = unityAds.AddComponent<UnityAds>();
        // The button calls ShowAd when tapped.
        Btn("UnityAds.show", unityAds.transform, s.unityAds.ShowAd);
        return s;
    }

    /// <summary>Loads the scene and runs frames until the start has settled.</summary>
    public void Start()
    {
        // The root goes first, so every other component wakes before the initialization object
        // does.
        root.SetActive(true);
        if (initializationObject != null)
        {
            initializationObject.SetActive(true);
        }
        // Host.Run is handed three seconds of time before the first Screen.
        Host.Run(3f);
    }

    /// <summary>The active object of that name, tapped; false when there is none.</summary>
    public bool Tap(string name)
    {
        // GameObject.Find returns null for inactive objects, so a closed panel's buttons cannot be
        // tapped.
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            return false;
        }
        Host.Tap(target);
        return true;
    }

    /// <summary>
    /// What the screen shows: the active texts of each open panel, with their objects' names, and
    /// any URL opened or text copied since the last look.
    /// </summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        // Iterates only the root's direct children, so nested texts are listed under their
        // top-level panel. GetComponentsInChildren without includeInactive skips inactive objects,
        // and a panel with no enabled, non-blank text prints no heading at all.
        foreach (Transform panel in root.transform)
        {
            Text[] texts = panel.GetComponentsInChildren<Text>().Where(t => t.enabled && !string.IsNullOrWhiteSpace(t.text)).ToArray();
            if (texts.Length == 0)
            {
                continue;
            }
            // A panel prints as its name in brackets, followed by one indented "object: text" line
            // per label.
            sb.AppendLine("[" + panel.name + "]");
            foreach (Text t in texts)
            {
                sb.AppendLine("  " + t.gameObject.name + ": " + t.text);
            }
        }
        // The counter stays advanced after the loop, so a URL is reported once only.
        for (; _urlsShown < Application.OpenedURLs.Count; _urlsShown++)
        {
            sb.AppendLine("URL opened: " + Application.OpenedURLs[_urlsShown]);
        }
        for (; _copiesShown < GUIUtility.Copied.Count; _copiesShown++)
        {
            sb.AppendLine("Copied: " + GUIUtility.Copied[_copiesShown]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The order matters: explicit fields are set, then Fill creates message01 to message13, which
    /// the loop near the end then copies into LanguageController.
    /// </summary>
    private static TutorialScript BuildTutorial(Transform r, GameController gc, LanguageController lc, GoogleController google, Camera cam, AudioManager audio)
    {
        GameObject tutorialObject = Obj("Tutorial", r);
        TutorialScript t = tutorialObject.AddComponent<TutorialScript>();
        t.mainCamera = cam;
        t.audioManager = audio;
        t.gameControllerObject = gc.gameObject;
        t.languageControllerObject = lc.gameObject;
        t.googleControllerObject = google.gameObject;
        // Active while the scene loads, so that TutorialScript's Awake finds its parts; the game
        // controller hides it when the start is done.
        t.tutorialPanel = Obj("Tutorial.panel", tutorialObject.transform);
        // Both panels and the fader are children of the panel that TutorialScript toggles as a
        // whole.
        t.panel01 = Obj("Tutorial.panel01", t.tutorialPanel.transform);
        t.panel02 = Obj("Tutorial.panel02", t.tutorialPanel.transform);
        t.panelFader = Obj("Tutorial.fader", t.tutorialPanel.transform);
        Transform p1 = t.panel01.transform;
        // A 4 by 4 grid whose cell code is x followed by y: x = 2 and y = 3 give "23", which fills
        // the fields trigger23, block23, num23 and level23.
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                string cell = x.ToString() + y;
                GameObject trigger = Obj("Tutorial.trigger" + cell, p1);
                // The trigger needs a collider of 60 by 60 by 1 to receive taps.
                trigger.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
                // Inactive in the scene, so that TutorialScript's Awake switching it on wakes its
                // InstantiateImageMaterial before the tutorial colours it.
                GameObject block = Obj("Tutorial.block" + cell, trigger.transform, false);
                Image image = block.AddComponent<Image>();
                block.AddComponent<Animator>();
                block.AddComponent<InstantiateImageMaterial>();
                Set(t, "trigger" + cell, trigger);
                Set(t, "block" + cell, image);
                Set(t, "num" + cell, Label("Tutorial.num" + cell, block.transform));
                Set(t, "level" + cell, Label("Tutorial.level" + cell, block.transform));
            }
        }
        // The selector and seeker start hidden and get the same material component as the blocks.
        foreach (string part in new[] { "blockSelector", "blockSeeker" })
        {
            Image image = Obj("Tutorial." + part, p1, false).AddComponent<Image>();
            image.gameObject.AddComponent<InstantiateImageMaterial>();
            Set(t, part, image);
        }
        t.successInfoImage = Obj("Tutorial.successInfo", p1).AddComponent<Image>();
        Label("Tutorial.successInfoText", t.successInfoImage.transform);
        t.continueBlinker = Obj("Tutorial.continueBlinker", p1).AddComponent<Image>();
        ImageBlinkerScript blinker = t.continueBlinker.gameObject.AddComponent<ImageBlinkerScript>();
        blinker.color = Color.white;
        blinker.blinkRate = 2f;
        // The skip label is shared between the tutorial and LanguageController.
        lc.tutorialSkip = t.skipButtonText = Btn("Tutorial.skip", t.tutorialPanel.transform, t.TurnOffTutorial).GetComponentInChildren<Text>(true);
        t.exitButton = Btn("Tutorial.exit", t.panel02.transform, t.TurnOffTutorial).gameObject;
        // Creates the remaining tutorial labels and images under panel01 with names like
        // "Tutorial.message01".
        Fill(t, p1, "Tutorial");
        lc.tutorialTitle = Label("Tutorial.title", p1);
        // Copies message01 to message13 into tutorialMessage01 to tutorialMessage13;
        // ToString("00") pads, so 7 becomes "07".
        for (int i = 1; i <= 13; i++)
        {
            typeof(LanguageController).GetField("tutorialMessage" + i.ToString("00")).SetValue(lc, typeof(TutorialScript).GetField("message" + i.ToString("00")).GetValue(t));
        }
        // The fourteenth message is created separately on panel02, not by Fill.
        lc.tutorialMessage14 = Label("Tutorial.message14", t.panel02.transform);
        return t;
    }

    /// <summary>
    /// Runs Fill after exitText is set, then builds eight columns of eight cells. Each column is a
    /// GameObject array written to a field named column0 to column7 and indexed by row, and cell c
    /// = 3, row = 5 is named "MetaBoard.cell35".
    /// </summary>
    private static MetaBoardCreator BuildMetaBoard(Transform r, GameController gc, LanguageController lc)
    {
        GameObject boardObject = Obj("MetaBoard", r);
        MetaBoardCreator mb = boardObject.AddComponent<MetaBoardCreator>();
        Set(mb, "languageController", lc);
        mb.gameControllerObject = gc.gameObject;
        mb.defaultSprite = new Sprite("DefaultProfile", 1, 1);
        mb.exitText = Btn("MetaBoard.close", boardObject.transform, mb.CloseBoard).GetComponentInChildren<Text>(true);
        Fill(mb);
        for (int c = 0; c < 8; c++)
        {
            GameObject[] column = new GameObject[8];
            for (int row = 0; row < 8; row++)
            {
                column[row] = Obj("MetaBoard.cell" + c + row, boardObject.transform);
                column[row].AddComponent<Image>();
                Label("MetaBoard.value" + c + row, column[row].transform);
                Label("MetaBoard.level" + c + row, column[row].transform);
            }
            Set(mb, "column" + c, column);
        }
        return mb;
    }

    /// <summary>
    /// Builds the three tabs, then the per-mode, time-span and focus buttons on the boards panel.
    /// Each button's label is shared with LanguageController, and the tabs switch with indices 0, 1
    /// and 2.
    /// </summary>
    private static PlayerScoreListController BuildScoreList(Transform r, GameScene s, GoogleController google, LanguageController lc)
    {
        GameObject scores = Obj("Highscores", r);
        PlayerScoreListController sl = scores.AddComponent<PlayerScoreListController>();
        sl.googleManager = google.gameObject;
        // An empty array, so the list has no test sprites.
        sl.testSprites = new Sprite[0];
        sl.highPanel01 = Obj("Highscores.own", scores.transform);
        // The boards panel starts hidden behind the own-records panel.
        sl.highPanel02 = Obj("Highscores.boards", scores.transform, false);
        Transform boards = sl.highPanel02.transform;
        sl.highButton = Btn("Highscores.tabOwn", scores.transform, () => sl.SwitchPanel(0));
        sl.friendButton = Btn("Highscores.tabFriends", scores.transform, () => sl.SwitchPanel(1));
        sl.globalButton = Btn("Highscores.tabGlobal", scores.transform, () => sl.SwitchPanel(2));
        lc.tabHighscores = sl.highButton.GetComponentInChildren<Text>(true);
        lc.highscoresGooglePlay = sl.friendButton.GetComponentInChildren<Text>(true);
        lc.tabGlobal = sl.globalButton.GetComponentInChildren<Text>(true);
        sl.friendModeButtons = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            // Modes run from 3 to 7, and the loop-local copy keeps each lambda on its own mode.
            // The field name adds a literal "0", so mode 5 writes highscoresBlockMode05; this
            // holds only while modes stay single-digit.
            int mode = i + 3;
            sl.friendModeButtons[i] = Btn("Highscores.mode" + mode, boards, () => sl.SwitchFriendBoard(mode));
            typeof(LanguageController).GetField("highscoresBlockMode0" + mode).SetValue(lc, sl.friendModeButtons[i].GetComponentInChildren<Text>(true));
        }
        sl.friendTimeButtons = new[]
        {
            Btn("Highscores.daily", boards, () => sl.SwitchTimeSpanFriends(0)),
            Btn("Highscores.weekly", boards, () => sl.SwitchTimeSpanFriends(1)),
            Btn("Highscores.allTime", boards, () => sl.SwitchTimeSpanFriends(2))
        };
        lc.highscoresDaily = sl.friendTimeButtons[0].GetComponentInChildren<Text>(true);
        lc.highscoresWeekly = sl.friendTimeButtons[1].GetComponentInChildren<Text>(true);
        lc.highscoresAllTime = sl.friendTimeButtons[2].GetComponentInChildren<Text>(true);
        sl.focusButtons = new[]
        {
            Btn("Highscores.player", boards, () => sl.SwitchFocus(false)),
            Btn("Highscores.top", boards, () => sl.SwitchFocus(true))
        };
        lc.highscoresPlayer = sl.focusButtons[0].GetComponentInChildren<Text>(true);
        lc.highscoresTop = sl.focusButtons[1].GetComponentInChildren<Text>(true);
        lc.highscoresMode = Label("Highscores.modeLabel", boards);
        // No code writes the warning; its words are the scene's own, as set in the Inspector.
        sl.warningText = Label("Highscores.warning", boards);
        sl.warningText.text = "Sign in to see the leaderboards.";
        sl.panelFriends = Obj("Highscores.friends", boards);
        sl.contentPanelFriends = Obj("Highscores.friendsContent", sl.panelFriends.transform);
        sl.panelGlobal = Obj("Highscores.global", boards);
        sl.contentPanelGlobal = Obj("Highscores.globalContent", sl.panelGlobal.transform);
        sl.loadingGraphic = Obj("Highscores.loading", boards).AddComponent<Image>();
        // The template row hangs under an inactive "Prefabs" object, so it never shows on screen
        // and cannot be tapped.
        sl.playerCardPrefab = PlayerRow("PlayerCard", Obj("Prefabs", r, false).transform, google, lc).gameObject;
        for (int i = 0; i < 5; i++)
        {
            // Rows are named record3 to record7 and are stored in the same order as ownRecords.
            s.ownRecords[i] = PlayerRow("Highscores.record" + (i + 3), sl.highPanel01.transform, google, lc);
        }
        // GoogleController gets the list and the same record rows, so it can update them directly.
        google.playerScoreListController = sl;
        google.ownRecordItems = s.ownRecords;
        return sl;
    }

    /// <summary>
    /// The named fields in Fill's skip list stay null; value and level labels are created under
    /// highBlock without being stored.
    /// </summary>
    private static PlayerItemController PlayerRow(string name, Transform parent, GoogleController google, LanguageController lc)
    {
        GameObject row = Obj(name, parent);
        PlayerItemController p = row.AddComponent<PlayerItemController>();
        p.googleController = google;
        p.languageController = lc;
        // The view button has no click listener of its own here.
        p.button = Btn(name + ".view", row.transform, null).gameObject;
        p.highBlock = Obj(name + ".highBlock", row.transform);
        Label(name + ".highBlockValue", p.highBlock.transform);
        Label(name + ".highBlockLevel", p.highBlock.transform);
        Fill(p, row.transform, name, "viewButtonText", "highBlockText", "highBlockGenText", "panel", "highscoreBoardController");
        return p;
    }

    /// <summary>
    /// The new-game and continue buttons differ only in name, label id and whether they get an
    /// Animator; the active and inactive colours are the same for every card.
    /// </summary>
    private static GameModeButton ModeButton(string name, Transform parent, string labelId, bool withAnimator)
    {
        GameObject go = Obj(name, parent);
        GameModeButton b = go.AddComponent<GameModeButton>();
        b.buttonImage = go.AddComponent<Image>();
        b.buttonText = Label(name + ".label", go.transform);
        b.labelId = labelId;
        b.activeColor = new Color(0.35f, 0.92f, 0.92f);
        b.unactiveColor = new Color(0.5f, 0.5f, 0.5f);
        b.activeTextColor = Color.white;
        b.unactiveTextColor = new Color(0.3f, 0.3f, 0.3f);
        if (withAnimator)
        {
            b.animator = go.AddComponent<Animator>();
        }
        return b;
    }

    private static GenericConfirmationButton ConfirmationButton(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        // The Image is added before GenericConfirmationButton so that it is already present when
        // that component wakes.
        go.AddComponent<Image>();
        GenericConfirmationButton b = go.AddComponent<GenericConfirmationButton>();
        b.labelText = Label(name + ".label", go.transform);
        return b;
    }

    /// <summary>
    /// The active state is set before parenting, and worldPositionStays false keeps the default
    /// local transform; an object created inactive does not wake until something activates it.
    /// </summary>
    private static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent, false);
        return go;
    }

    private static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Unless a label is passed, the label text stays empty, which Screen skips, so such a button
    /// shows nothing until some code writes its text.
    /// </summary>
    private static Button Btn(string name, Transform parent, UnityAction onClick, string label = "")
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        Label(name + ".label", go.transform).text = label;
        return button;
    }

    /// <summary>
    /// Fills the plain UI references still empty (Text, Image, Button, GameObject, Animator) with a
    /// child named after the field, as the Inspector would point them at the panel's own parts.
    /// </summary>
    private static void Fill(Component c, Transform parent = null, string prefix = null, params string[] skip)
    {
        parent = parent ?? c.transform;
        prefix = prefix ?? c.gameObject.name;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (skip.Contains(f.Name) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
            {
                continue;
            }
            string name = prefix + "." + f.Name;
            if (f.FieldType == typeof(Text)) f.SetValue(c, Label(name, parent));
            else if (f.FieldType == typeof(Image)) f.SetValue(c, Obj(name, parent).AddComponent<Image>());
            else if (f.FieldType == typeof(Button)) f.SetValue(c, Btn(name, parent, null));
            else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(name, parent));
            else if (f.FieldType == typeof(Animator)) f.SetValue(c, Obj(name, parent).AddComponent<Animator>());
        }
    }

    /// <summary>
    /// Reaches non-public fields declared on the runtime type; a name with no matching field makes
    /// GetField return null, and SetValue then throws a NullReferenceException.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
