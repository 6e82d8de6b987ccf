/*
 * Checks what the app shows at launch and how the mode cards behave. Launch starts a scene with
 * the tour marked seen and the mode 5 account level set. Its optional seed callback runs before
 * the scene is built, so saves it writes already exist at start. Seed writes one encrypted save
 * for a mode with a given score. Tests cover the first-launch tour, which cards an account level
 * opens, starting, continuing and resetting games through cards and the confirmation window, the
 * training card and the gear menu.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    private static GameScene Launch(int level, Action seed = null)
    {
        TestScene.Fresh();
        ZPlayerPrefs.SetInt("TourSeen", 1);
        ZPlayerPrefs.SetInt("HighHard5Gen", level);
        seed?.Invoke();
        GameScene scene = GameScene.Build();
        scene.Start();
        return scene;
    }

    private static void Seed(int size, int score)
    {
        GStateData g = new GStateData { isGameStateSaveAvailable = true, gameStateScore = score };
        SaveAndLoad.SaveEncrypted(ref g, "gStateDataHard" + size + ".gd");
    }

    [Fact]
    public void FirstLaunchShowsTheTourThenTheModePanelInTourMode()
    {
        GameScene scene = TestScene.Start(firstLaunch: true);
        // On first launch, loading has already finished and its panel is hidden before the tour
        // shows message02.
        Assert.Equal("100%", scene.loadingPanel.percentText.text);
        Assert.False(scene.loadingPanel.gameObject.activeSelf);
        Assert.Contains("Tour.message02", scene.Screen());
        Assert.True(scene.Tap("Tour.next"));
        Host.Run(2f);
        string screen = scene.Screen();
        Assert.Contains("Tour.message01", screen);
        Assert.DoesNotContain("Tour.message02", screen);
        // Ending the tour hides the mode panel for a second. It then opens without its close
        // button, so a game mode must be picked.
        Assert.True(scene.Tap("Tour.end"));
        Assert.False(scene.gameModeManager.gameObject.activeSelf);
        Host.Run(1f);
        Assert.True(scene.gameModeManager.gameObject.activeSelf);
        Assert.False(scene.gameModeManager.closeButton.activeSelf);
        // A second run on the same data path goes straight to the mode panel, so the tour-seen
        // state was stored.
        string restart = TestScene.RunExample(Application.persistentDataPath, "");
        Assert.Contains("[GameModePanel]", restart);
        Assert.DoesNotContain("Tour.", restart);
    }

    [Fact]
    public void LaterLaunchOpensTheModePanelWithCardsOpenedByAccountLevel()
    {
        GameScene scene = Launch(5);
        // A later launch gives the panel a close button. Level 5 opens cards 4 and 6, while 3 and
        // 7 show "? Colors".
        Assert.True(scene.gameModeManager.closeButton.activeSelf);
        string screen = scene.Screen();
        Assert.DoesNotContain("Tour.", screen);
        Assert.Contains("Card4.numberBlocksText: 4 Colors", screen);
        Assert.Contains("Card6.numberBlocksText: 6 Colors", screen);
        Assert.Contains("Card3.numberBlocksText: ? Colors", screen);
        Assert.Contains("Card7.numberBlocksText: ? Colors", screen);
        // A locked card's buttons swallow the press (GameModeButton.Lock); the hint is the manager's answer to a locked card.
        Assert.True(scene.Tap("Card7.new"));
        Assert.False(scene.invalidCommand.gameObject.activeSelf);
        Assert.True(scene.gameModeManager.gameObject.activeSelf);
        // Selecting a locked card through the manager shows the hint, which is gone after two
        // seconds.
        scene.gameModeManager.SelectGameMode(5, GAME_MODE_CARD_STATE.LOCKED, false);
        Assert.Contains("InvalidCommand.message: Reach higher levels", scene.Screen());
        Host.Run(2f);
        Assert.False(scene.invalidCommand.gameObject.activeSelf);
    }

    [Fact]
    public void AccountLevelIsTheHighestOfAnyModeAndOpensCardsStepByStep()
    {
        GameScene scene = Launch(0);
        // HighHard5Gen stays 0 and only HighHard7Gen rises, yet cards open, so the level is taken
        // over all modes. Reopening the panel re-reads it: 3 opens card 5, 4 adds 4, 6 adds 3 and
        // 6, 9 adds 7.
        foreach ((int level, string open) in new[] { (3, "5"), (4, "45"), (6, "3456"), (9, "34567") })
        {
            ZPlayerPrefs.SetInt("HighHard7Gen", level);
            scene.gameController.ShowGameModePanel(false);
            for (int n = 3; n <= 7; n++)
            {
                // cards is indexed by mode minus 2.
                Assert.Equal(open.Contains(n.ToString()) ? n + " Colors" : "? Colors", scene.cards[n - 2].numberBlocksText.text);
            }
        }
    }

    [Fact]
    public void CardsStartAskContinueAndResetGamesAndCloseGivesControlBack()
    {
        // Level 7 opens card 3 as well, and modes 4 and 6 start with saves of 120 and 70.
        GameScene scene = Launch(7, () => { Seed(4, 120); Seed(6, 70); });
        GameController gc = scene.gameController;
        // Mode 3 has no save, so its new game starts without asking.
        Assert.True(scene.Tap("Card3.new"));
        Host.Run(1f);
        Assert.False(scene.gameModeManager.gameObject.activeSelf);
        Assert.Equal("3 Color Mode", gc.languageController.guiBlockMode.text);
        Assert.Equal("0", gc.scoreText.text);

        gc.ShowGameModePanel(false);
        // Mode 4 has a save, so a new game asks first; cancel keeps mode 3 running and mode 4's
        // save intact.
        Assert.True(scene.Tap("Card4.new"));
        Assert.True(scene.confirmationWindow.gameObject.activeSelf);
        Assert.True(scene.Tap("ConfirmationWindow.cancel"));
        Assert.False(scene.confirmationWindow.gameObject.activeSelf);
        Assert.Equal("3 Color Mode", gc.languageController.guiBlockMode.text);
        Assert.True(GameStateSaver.DoesGameModeHaveContinueGameData(4));
        Assert.True(scene.Tap("Card4.new"));
        Assert.True(scene.Tap("ConfirmationWindow.ok"));
        Assert.Equal("4 Color Mode", gc.languageController.guiBlockMode.text);
        Assert.Equal("0", gc.scoreText.text);

        Host.Run(1f);
        gc.ShowGameModePanel(false);
        // Continue loads mode 6's saved score of 70.
        Assert.True(scene.Tap("Card6.continue"));
        Assert.Equal("6 Color Mode", gc.languageController.guiBlockMode.text);
        Assert.Equal("70", gc.scoreText.text);

        Host.Run(1f);
        gc.ShowGameModePanel(false);
        // A new game on the running mode asks too, then resets the score to 0.
        Assert.True(scene.Tap("Card6.new"));
        Assert.True(scene.Tap("ConfirmationWindow.ok"));
        Assert.Equal("6 Color Mode", gc.languageController.guiBlockMode.text);
        Assert.Equal("0", gc.scoreText.text);

        Host.Run(1f);
        gc.ShowGameModePanel(false);
        // Opening the panel takes control from the player; closing it gives control back after a
        // second.
        Assert.False(gc.playerControl);
        Assert.True(scene.Tap("GameModePanel.close"));
        Host.Run(1f);
        Assert.True(gc.playerControl);
        Assert.False(scene.gameModeManager.gameObject.activeSelf);
    }

    [Fact]
    public void TrainingCardStartsTheTutorialAndItsSkipGivesControlBack()
    {
        GameScene scene = Launch(0);
        Assert.True(scene.Tap("CardTraining.new"));
        // The training card starts the tutorial with the block layer hidden and player control off
        // until the tutorial is skipped.
        Assert.True(scene.gameController.isTrainingMode);
        Assert.True(scene.tutorial.tutorialPanel.activeSelf);
        Assert.Contains("Tutorial.message01: Tap the highlighted block", scene.Screen());
        Assert.False(scene.gameController.blockLayer.activeSelf);
        Assert.False(scene.gameController.playerControl);
        Assert.True(scene.Tap("Tutorial.skip"));
        Host.Run(1f);
        Assert.True(scene.gameController.playerControl);
        Assert.False(scene.tutorial.tutorialPanel.activeSelf);
        Assert.True(scene.gameController.blockLayer.activeSelf);
        scene.gameController.ShowGameModePanel(false);
        Assert.True(scene.Tap("CardTraining.new"));
        // With a game now running, the training card asks for confirmation this time.
        Assert.True(scene.confirmationWindow.gameObject.activeSelf);
    }

    [Fact]
    public void GearTogglesTheMenuAndTheRemoveAdsOfferUnlessAdsAreRemoved()
    {
        GameScene scene = Launch(0);
        Animator menu = scene.gear.aniPanel;
        GameObject popup = scene.tiredOfADsPopup.popup;
        Assert.True(scene.Tap("Gear"));
        Assert.Equal("GearMenuExpand", menu.playing);
        // Expanding the menu also shows the remove-ads offer; contracting hides it.
        Assert.True(popup.activeSelf);
        Assert.True(scene.Tap("Gear"));
        Assert.Equal("GearMenuContract", menu.playing);
        Assert.False(popup.activeSelf);
        scene.gear.ShakeAchievementButton();
        Assert.Equal("GearMenuAchShake", menu.playing);
        scene.gear.ShakeHighscoreButton();
        Assert.Equal("GearMenuHighShake", menu.playing);
        // Once remove-ads is owned, expanding the menu no longer shows the offer.
        Billing.Store.MarkOwnedForTest(Purchaser.RemoveADsProductId, true);
        Assert.True(scene.Tap("Gear"));
        Assert.Equal("GearMenuExpand", menu.playing);
        Assert.False(popup.activeSelf);
    }
}
