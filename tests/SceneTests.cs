/*
 * Covers scene-level UI behaviour: the loading panel, the help and hint buttons, camera sizing and
 * shake, board and block scales, and the tutorial blinker. It also covers per-image materials,
 * link copying, goal-block arithmetic, confirmation windows and locked-mode hints. Most tests
 * start a scene through TestScene.Start, tap named objects, advance the host clock with Host.Run
 * or Host.Frame, then read component state or the Screen() text. Loading() differs: it activates
 * the root and initialization object itself instead of calling Start, and stops 0.1 s in, so the
 * loading panel is caught mid-way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    private static GameScene Loading()
    {
        TestScene.Fresh();
        GameScene scene = GameScene.Build();
        scene.root.SetActive(true);
        scene.initializationObject.SetActive(true);
        Host.Run(0.1f);
        return scene;
    }

    [Fact]
    public void LoadingPanelChangesTipOnTapMovesTheBarAndFadesOut()
    {
        LoadingPanelController panel = Loading().loadingPanel;
        Material bar = panel.loadingBar.material;
        float shown = bar.GetFloat("_PercentLoaded");
        // Mid-load the bar sits between 41% and 90%.
        Assert.InRange(shown, 0.41f, 0.9f);
        // The label truncates: a shown value of 0.456 gives 45 and "45%".
        Assert.Equal((int)(shown * 100f) + "%", panel.percentText.text);
        string tip = panel.tipText.text;
        Host.Tap(panel.gameObject);
        Assert.NotEqual(tip, panel.tipText.text);
        // By 1.5 s loading is done and the panel still shows "Ready!"; it hides only after another
        // 0.5 s.
        Host.Run(1.5f);
        Assert.Equal(1f, bar.GetFloat("_PercentLoaded"));
        Assert.Equal("100%", panel.percentText.text);
        Assert.Equal("Ready!", panel.loadingInformationText.text);
        Assert.True(panel.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void LoadingBarGoesOnFromTheShownValueNeverBackAndTipsNeverRepeat()
    {
        LoadingPanelController panel = Loading().loadingPanel;
        Material bar = panel.loadingBar.material;
        float shown = bar.GetFloat("_PercentLoaded");
        panel.SetNewPercentLoaded(1f, "loadingAds");
        Host.Frame();
        // A new target is eased towards, not jumped to: one frame moves the bar at most 0.02 from
        // where it was.
        Assert.InRange(bar.GetFloat("_PercentLoaded"), shown, shown + 0.02f);
        for (int i = 0; i < 5; i++)
        {
            string tip = panel.tipText.text;
            Host.Tap(panel.gameObject);
            // Each tap must show a tip different from the one before it.
            Assert.NotEqual(tip, panel.tipText.text);
        }
        Host.Run(1f);
        // A lower target does not pull the bar back from 100%, but the information text still
        // changes to the new stage.
        panel.SetNewPercentLoaded(0.5f, "loadingSaves");
        Host.Frame();
        Assert.Equal(1f, bar.GetFloat("_PercentLoaded"));
        Assert.Equal("100%", panel.percentText.text);
        Assert.Equal("Loading saved games...", panel.loadingInformationText.text);
    }

    [Fact]
    public void HelpAdvancedButtonTogglesTheAdvancedText()
    {
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("Gear"));
        Assert.True(scene.Tap("GearMenu.help"));
        GameObject advanced = scene.helpPanel.advancedInstructionText.gameObject;
        Assert.False(advanced.activeSelf);
        Assert.True(scene.Tap("HelpPanel.advanced"));
        Assert.Contains("HelpPanel.advancedText: Merge four", scene.Screen());
        Assert.True(scene.Tap("HelpPanel.advanced"));
        Assert.False(advanced.activeSelf);
    }

    [Fact]
    public void HintButtonStepsLeftOriginRightOriginAndIgnoresCallsWhileRunning()
    {
        HintButtonController hint = TestScene.Start().hintButton;
        Vector3 origin = new Vector3(100, 50, 0);
        hint.transform.position = origin;
        // The second call at frame 30 lands while the first run is moving, and must be ignored.
        hint.SuggestHintButton();
        List<float> steps = new List<float> { 0 };
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            if (i == 30) hint.SuggestHintButton();
            float x = hint.transform.position.x - origin.x;
            if (x != steps.Last()) steps.Add(x);
        }
        // Only changes of the x offset are recorded, so the run reads as one left step of 10,
        // back, one right step of 10, back.
        Assert.Equal(new[] { 0f, -10f, 0f, 10f, 0f }, steps);
        Assert.Equal(origin, hint.transform.position);
        Assert.False(hint.hintReadyObject.activeSelf);
        // The ready animation plays once although SuggestHintButton was called twice.
        Assert.Single(hint.hintReadyAnimator.played);
    }

    [Fact]
    public void CameraRectFollowsScreenWidthAndAShakeEndsAtRest()
    {
        TestScene.Fresh();
        GameScene scene = GameScene.Build();
        // The aspect is set before Start so the camera rect is computed from it; 1.5 gives full
        // width and a height of 0.375.
        scene.mainCamera.aspect = 1.5f;
        scene.Start();
        Assert.Equal(1f, scene.mainCamera.rect.width);
        Assert.Equal(0.375f, scene.mainCamera.rect.height);
        Transform cam = scene.mainCamera.transform;
        Vector3 rest = cam.localPosition;
        scene.cameraWindow.ShakeCamera(0.5f);
        // The shake offsets the camera by exactly the given strength at once, and 0.3 s later it
        // is back at rest.
        Assert.Equal(0.5f, (cam.localPosition - rest).magnitude, 4);
        Host.Run(0.3f);
        Assert.Equal(rest, cam.localPosition);
    }

    [Fact]
    public void BoardAndBlockScalesFollowTheCameraWidth()
    {
        GameScene scene = TestScene.Start();
        Vector3 board = scene.gameBoard.transform.localScale;
        Assert.Equal(0.6710f, board.x, 4);
        Assert.Equal(0.6710f, board.y, 4);
        Assert.Equal(0.6777f, CalcUtil.GetBlockScalingFactor(CalcUtil.BLOCK_SIZE_TYPE.STANDARD_8X8), 4);
        Assert.Equal(1.0843f, CalcUtil.GetBlockScalingFactor(CalcUtil.BLOCK_SIZE_TYPE.STANDARD_5X5), 4);
        // An undefined block size gives a factor of 0.
        Assert.Equal(0f, CalcUtil.GetBlockScalingFactor(CalcUtil.BLOCK_SIZE_TYPE.UNDEFINED));
    }

    [Fact]
    public void TutorialContinueBlinkerFadesUpThenDown()
    {
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("CardTraining.new"));
        Assert.True(scene.Tap("Tutorial.trigger11"));
        Assert.True(scene.Tap("Tutorial.trigger12"));
        Image blinker = scene.tutorial.continueBlinker;
        // Up to 1000 frames are allowed for the blinker to appear after the second step.
        for (int i = 0; i < 1000 && !blinker.gameObject.activeSelf; i++) Host.Frame();
        List<float> alphas = new List<float>();
        for (int i = 0; i < 40; i++)
        {
            alphas.Add(blinker.material.GetColor("_Color1").a);
            Host.Frame();
        }
        int peak = alphas.IndexOf(alphas.Max());
        Assert.Equal(0f, alphas[0]);
        // The fade may overshoot 1 slightly, up to 1.05, at its peak.
        Assert.InRange(alphas[peak], 1f, 1.05f);
        // Alpha rises strictly every frame up to the peak and falls strictly after it.
        for (int i = 0; i < 39; i++) Assert.True(i < peak ? alphas[i + 1] > alphas[i] : alphas[i + 1] < alphas[i]);
    }

    [Fact]
    public void HelpAndTutorialBlocksEachGetTheirOwnMaterial()
    {
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("CardTraining.new"));
        Assert.True(scene.Tap("Gear"));
        Assert.True(scene.Tap("GearMenu.help"));
        Image[] help = scene.gameController.helpBlocks;
        Image[] blocks = help.Concat(scene.tutorial.GetComponentsInChildren<InstantiateImageMaterial>(true).Select(b => b.GetComponent<Image>())).ToArray();
        // Every help and tutorial block must have its own material, none shared and none the
        // default, so colouring one does not recolour others.
        Assert.Equal(blocks.Length, blocks.Select(b => b.material).Distinct().Count());
        Assert.DoesNotContain(blocks, b => b.material == Graphic.defaultGraphicMaterial);
        for (int i = 0; i < help.Length; i++)
        {
            // Help block i takes its colour from the first colour scheme's entry i.
            Assert.Equal(scene.gameController.colorSets[0, i], help[i].material.GetColor("_Color1"));
        }
    }

    [Fact]
    public void CopyLinkShrinksTheButtonThenFillsTheClipboard()
    {
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("Gear"));
        GameObject button = GameObject.Find("GearMenu.copyLink");
        Host.Tap(button);
        // The tap shrinks the button at once but copies nothing until 0.1 s later.
        Assert.True(button.transform.localScale.x < 1f);
        Assert.Empty(GUIUtility.Copied);
        Host.Run(0.1f);
        Assert.Equal("https://www.facebook.com/examplegamepage/", GUIUtility.systemCopyBuffer);
        Host.Tap(button);
        // A second tap copies again after the same delay, giving two copies in all.
        Assert.Single(GUIUtility.Copied);
        Host.Run(0.1f);
        Assert.Equal(2, GUIUtility.Copied.Count);
    }

    [Fact]
    public void GoalBlockIsThreeWithoutABestTheNextPowerOfThreeAboveItAndZeroForOtherModes()
    {
        TestScene.Fresh();
        // After Fresh, mode 5 has no stored best and the goal is 3.
        Assert.Equal(3, StaticFunctions.CalculateGoalBlock(5));
        ZPlayerPrefs.SetInt("TourSeen", 1);
        ZPlayerPrefs.SetInt("HighHard5Max", 10);
        GameScene scene = GameScene.Build();
        scene.Start();
        // A best of 10 gives 27, since 9 is not above 10.
        Assert.Contains("HUD.goal: Goal: make a 27 block", scene.Screen());
        // Modes outside 3 to 7 have no goal.
        Assert.Equal(0, StaticFunctions.CalculateGoalBlock(2));
        Assert.Equal(0, StaticFunctions.CalculateGoalBlock(8));
    }

    [Fact]
    public void GoalBlockReadsEachModesOwnBest()
    {
        TestScene.Fresh();
        int[] bests = { 2, 4, -5, 30, 100 };
        for (int mode = 3; mode <= 7; mode++) ZPlayerPrefs.SetInt("HighHard" + mode + "Max", bests[mode - 3]);
        // Traced per mode: 2 gives 3, 4 gives 9, -5 gives 3, 30 gives 81 and 100 gives 243.
        Assert.Equal(new[] { 3, 9, 3, 81, 243 }, Enumerable.Range(3, 5).Select(StaticFunctions.CalculateGoalBlock));
    }

    [Fact]
    public void ConfirmationWindowRunsTheChosenCallbackAndCloses()
    {
        GameScene scene = TestScene.Start();
        GenericConfirmationWindow window = scene.confirmationWindow;
        string ran = "";
        // The window is opened twice and must run only the chosen callback each time, then close.
        for (int i = 0; i < 2; i++)
        {
            window.Initialize("Title", "Body", "Yes", "No", () => ran += "ok ", () => ran += "cancel");
            Assert.Contains("ConfirmationWindow.ok.label: Yes", scene.Screen());
            Assert.True(scene.Tap(i == 0 ? "ConfirmationWindow.ok" : "ConfirmationWindow.cancel"));
            Assert.False(window.gameObject.activeSelf);
        }
        Assert.Equal("ok cancel", ran);
    }

    [Fact]
    public void StartingTheSelectedModeAgainAsksFirstAndCancelChangesNothing()
    {
        GameScene scene = TestScene.Start();
        // Card 5 is the selected mode, so a new game there asks for confirmation first.
        Assert.True(scene.Tap("Card5.new"));
        Assert.Contains("ConfirmationWindow.bodyText: Starting a new game will erase", scene.Screen());
        Assert.True(scene.Tap("ConfirmationWindow.cancel"));
        Assert.False(scene.confirmationWindow.gameObject.activeSelf);
        Assert.True(scene.gameModeManager.gameObject.activeSelf);
        Assert.True(scene.Tap("Card5.new"));
        Assert.True(scene.Tap("ConfirmationWindow.ok"));
        Host.Run(1f);
        Assert.Contains("HUD.score: 0", scene.Screen());
        Assert.False(scene.gameModeManager.gameObject.activeSelf);
    }

    [Fact]
    public void UnlockHintForALockedModeHidesAfterAboutTwoSeconds()
    {
        GameScene scene = TestScene.Start();
        GameObject notice = scene.invalidCommand.gameObject;
        // A locked card's own button shows no hint.
        Assert.True(scene.Tap("Card3.new"));
        Assert.False(notice.activeSelf);
        scene.gameModeManager.SelectGameMode(1, GAME_MODE_CARD_STATE.LOCKED, false);
        Assert.Contains("InvalidCommand.message: Reach higher levels in 5 Color Mode to unlock more modes.", scene.Screen());
        // The hint is still up at 1.9 s and gone by 2.0 s.
        Host.Run(1.9f);
        Assert.True(notice.activeSelf);
        Host.Run(0.1f);
        Assert.False(notice.activeSelf);
    }

    [Fact]
    public void AnotherUnlockHintRestartsTheCountdown()
    {
        GameScene scene = TestScene.Start();
        scene.gameModeManager.SelectGameMode(2, GAME_MODE_CARD_STATE.LOCKED, false);
        Host.Run(1.5f);
        // The second hint at 1.5 s restarts the two seconds, so the notice is still up at 3.0 s
        // and gone at 3.5 s.
        scene.gameModeManager.SelectGameMode(1, GAME_MODE_CARD_STATE.LOCKED, false);
        Host.Run(1.5f);
        Assert.True(scene.invalidCommand.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.False(scene.invalidCommand.gameObject.activeSelf);
    }
}
