using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchShowsTheTourThenTheModePanelInTourMode()
    {
        GameScene scene = TestScene.Start(firstLaunch: true);
        Assert.False(scene.loadingPanel.gameObject.activeSelf);
        Assert.Contains("Tour.message02", scene.Screen());
        Assert.True(scene.Tap("Tour.next"));
        Host.Run(2f);
        Assert.Contains("Tour.message01", scene.Screen());
        Assert.True(scene.Tap("Tour.end"));
        Host.Run(1f);
        Assert.True(scene.gameModeManager.gameObject.activeSelf);
        Assert.False(scene.gameModeManager.closeButton.activeSelf);
    }
}
