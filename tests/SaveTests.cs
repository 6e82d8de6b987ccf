/*
 * Checks how per-mode game saves are continued across restarts, reset or handled when unreadable.
 * Seed sets HighHard5Gen to 5 and writes into a fresh data directory an encrypted save for each
 * given mode size. Each save has score ten times the size and a marker 9 in the board array.
 * Restart builds and starts a new scene on that same directory. RunExample first runs the app as a
 * separate script run on the directory, so what that run saves as it closes is what the following
 * Restart reads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    private static string Seed(params int[] sizes)
    {
        string dir = TestScene.Fresh();
        ZPlayerPrefs.SetInt("TourSeen", 1);
        ZPlayerPrefs.SetInt("HighHard5Gen", 5);
        foreach (int size in sizes)
        {
            GStateData g = new GStateData { isGameStateSaveAvailable = true, gameStateScore = 10 * size };
            g.gameBoardState[2, 3, 1] = 9;
            SaveAndLoad.SaveEncrypted(ref g, "gStateDataHard" + size + ".gd");
        }
        return dir;
    }

    private static GameScene Restart(string dir)
    {
        // Fresh resets the process state; the data path is then set back to dir, so the new scene
        // reads the files left there.
        TestScene.Fresh();
        Application.persistentDataPath = dir;
        GameScene scene = GameScene.Build();
        scene.Start();
        return scene;
    }

    [Fact]
    public void AGameSavedBeforeTheAppClosedIsContinuedAfterARestart()
    {
        // Only mode 4 is seeded, with score 40.
        string dir = Seed(4);
        string run = TestScene.RunExample(dir, "tap Card4.continue\nwait 1\n");
        Assert.Contains("HUD.score: 40", run);
        GameScene scene = Restart(dir);
        // Set by the first run's Continue, so the file is the one that run saved as it closed.
        Assert.True(SaveAndLoad.gStateDataHard4.wasGameStateSaveLoaded);
        foreach (int n in new[] { 3, 6, 7 })
        {
            Assert.False(GameStateSaver.DoesGameModeHaveContinueGameData(n));
        }
        Assert.True(scene.Tap("Card4.continue"));
        Assert.Equal("40", scene.gameController.scoreText.text);
        Assert.Equal("4 Color Mode", scene.languageController.guiBlockMode.text);
        // The marker written by Seed survives the whole save, close and reload chain.
        Assert.Equal(9, GStateData.current.gameBoardState[2, 3, 1]);
    }

    [Fact]
    public void TheSelectedCardsSavedGameIsRunningAfterARestart()
    {
        string dir = Seed(5);
        Assert.Contains("HUD.score: 50", TestScene.RunExample(dir, "tap Card5.continue\nwait 1\n"));
        GameScene scene = Restart(dir);
        Assert.True(SaveAndLoad.gStateDataHard5.wasGameStateSaveLoaded);
        Assert.True(scene.Tap("Card5.continue"));
        Assert.Equal("50", scene.gameController.scoreText.text);
        Assert.Equal(9, GStateData.current.gameBoardState[2, 3, 1]);
    }

    [Fact]
    public void ResettingAllLocalDataLeavesNoSavesAndFreshRecordsAfterARestart()
    {
        // Every mode from 3 to 7 gets a save, plus achievement data and high-score prefs, so the
        // reset has something to clear in each store.
        string dir = Seed(3, 4, 5, 6, 7);
        AchievementData a = new AchievementData();
        a.genTwoSave[0, 0] = 5;
        SaveAndLoad.SaveEncrypted(ref a, "achievementDataEncrypt.gd");
        ZPlayerPrefs.SetInt("HighHard6", 500);
        ZPlayerPrefs.SetInt("HighHard7Gen", 8);
        // This first restart shows the seeded saves and achievement data are read back before the
        // reset.
        Restart(dir);
        Assert.True(GameStateSaver.DoesGameModeHaveContinueGameData(7));
        Assert.Equal(5, AchievementData.current.genTwoSave[0, 0]);
        GameStateSaver.ResetAllLocalGameData();
        Restart(dir);
        for (int n = 3; n <= 7; n++)
        {
            Assert.False(GameStateSaver.DoesGameModeHaveContinueGameData(n));
        }
        Assert.Equal(0, AchievementData.current.genTwoSave[0, 0]);
        Assert.Equal(0, ZPlayerPrefs.GetInt("HighHard6"));
        Assert.Equal(0, ZPlayerPrefs.GetInt("HighHard7Gen"));
        Assert.Equal(0, ZPlayerPrefs.GetInt("HighHard3Status"));
        // The mode 5 board pref comes back as this fixed default string after the reset.
        Assert.Equal("0000000000200000000000000000000000000000000000000000000001000100", PlayerPrefs.GetString("HighHard5Board"));
    }

    [Fact]
    public void AnUnreadableSaveIsNoSaveAndTheStartStillReachesTheModePanel()
    {
        string dir = Seed();
        byte[] garbage = new byte[64];
        // The fixed seed 7 gives the same bytes on every run.
        new System.Random(7).NextBytes(garbage);
        File.WriteAllBytes(Path.Combine(dir, "gStateDataHard5.gd"), garbage);
        Assert.False(GameStateSaver.TryLoadGameState(5));
        GameScene scene = Restart(dir);
        // An unreadable save does not stop start-up: the mode panel opens with its close button.
        Assert.True(scene.gameModeManager.gameObject.activeSelf);
        Assert.True(scene.gameModeManager.closeButton.activeSelf);
        Assert.False(GameStateSaver.DoesGameModeHaveContinueGameData(5));
    }

    [Fact]
    public void LoadingStopsAtTheFirstBadFileAndAFailedContinueStartsANewGame()
    {
        string dir = Seed(4, 6);
        File.WriteAllBytes(Path.Combine(dir, "gStateDataHard3.gd"), new byte[] { 1, 2, 3 });
        GameScene scene = Restart(dir);
        // Mode 3's unreadable file ends start-up loading, so mode 4's valid save is not reported
        // as continuable.
        Assert.False(GameStateSaver.DoesGameModeHaveContinueGameData(4));
        Assert.False(GameStateSaver.TryLoadGameState(3));
        Assert.False(GameStateSaver.TryLoadGameState(8));
        // A direct load still reads mode 6, while mode 8 was never seeded and fails.
        Assert.True(GameStateSaver.TryLoadGameState(6));
        scene.gameController.ShowGameModePanel(false);
        // Mode 6 is corrupted after the panel opens, so its continue fails and the card starts a
        // new mode 6 game at score 0 instead.
        File.WriteAllBytes(Path.Combine(dir, "gStateDataHard6.gd"), new byte[] { 1, 2, 3 });
        Assert.True(scene.Tap("Card6.continue"));
        Assert.Equal("6 Color Mode", scene.languageController.guiBlockMode.text);
        Assert.Equal("0", scene.gameController.scoreText.text);
    }
}
