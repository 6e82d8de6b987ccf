// Test helper: each test gets an empty engine, its own data folder and the game's statics as at a
// launch; the scene is built through the example, and restarts run the example as its own process.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Facebook.Unity;
using Heyzap;
using Leaderboards;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestScene
{
    public static string Fresh()
    {
        Host.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dir;
        SaveAndLoad.gStateDataHard3 = new GStateData();
        SaveAndLoad.gStateDataHard4 = new GStateData();
        SaveAndLoad.gStateDataHard5 = new GStateData();
        SaveAndLoad.gStateDataHard6 = new GStateData();
        SaveAndLoad.gStateDataHard7 = new GStateData();
        SaveAndLoad.achievementDataEncrypt = new AchievementData();
        GStateData.current = null;
        AchievementData.current = null;
        TourScript.delayGameTrigger = false;
        TutorialScript.gameControllerTrigger = false;
        HeyzapAds.Reset();
        HeyzapAds.FetchFails = false;
        Advertisement.Reset();
        FB.Reset();
        LeaderboardService.Player = null;
        Billing.Store.MarkOwnedForTest(Purchaser.RemoveADsProductId, false);
        FieldInfo adState = typeof(HeyZapAdService).GetField("_state", BindingFlags.NonPublic | BindingFlags.Static);
        adState.SetValue(null, Activator.CreateInstance(adState.FieldType));
        foreach (FieldInfo f in typeof(CalcUtil).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static))
        {
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
        return dir;
    }

    /// <summary>The started game: a later launch, or the first one (the tour not seen yet).</summary>
    public static GameScene Start(bool firstLaunch = false, string player = null)
    {
        Fresh();
        if (!firstLaunch)
        {
            ZPlayerPrefs.SetInt("TourSeen", 1);
        }
        LeaderboardService.Player = player;
        GameScene scene = GameScene.Build();
        scene.Start();
        return scene;
    }

    /// <summary>Runs the example over a data folder with that input; answers what it printed.</summary>
    public static string RunExample(string dataDir, string input, string args = "")
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(GameScene).Assembly.Location + "\" " + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        start.Environment["PERSISTENT_DATA_PATH"] = dataDir;
        start.Environment["LEADERBOARD_PLAYER"] = "";
        start.Environment["HEYZAP_FETCH_FAILS"] = "";
        using (Process p = Process.Start(start))
        {
            p.ErrorDataReceived += (sender, e) => { };
            p.BeginErrorReadLine();
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output;
        }
    }
}
