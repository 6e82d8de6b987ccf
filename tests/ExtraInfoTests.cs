/*
 * Checks the gear menu's pages in the extra-info panel and its share and copy-link buttons. Each
 * test opens the menu, taps a page button by name, then checks the panel's title, text and
 * buttons. The effects of actions are read from the stub records: opened URLs, the copy buffer,
 * and the Facebook login and shares.
 */
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtraInfoTests
{
    private const string Link = "https://www.facebook.com/examplegamepage/";

    /// <summary>
    /// Taps Gear, then runs the host for one second before returning, so that later taps come after
    /// that time.
    /// </summary>
    private static GameScene OpenGearMenu()
    {
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("Gear"));
        Host.Run(1f);
        return scene;
    }

    /// <summary>
    /// The title must match exactly, while the body only has to contain the given text.
    /// </summary>
    private static void Page(GameScene scene, string page, string title, string text)
    {
        Assert.True(scene.Tap("GearMenu." + page));
        Assert.True(scene.extraInfo.panel.activeSelf);
        Assert.Equal(title, scene.extraInfo.title.text);
        Assert.Contains(text, scene.extraInfo.infoText.text);
    }

    [Fact]
    public void GearMenuPagesShowTheirTextsAndRunTheirActions()
    {
        GameScene scene = OpenGearMenu();
        ExtraInfoPanelScript e = scene.extraInfo;
        Page(scene, "facebook", "Connect to Facebook", "Log in with Facebook");
        Assert.True(scene.Tap("ExtraInfo.action"));
        Assert.True(FB.IsLoggedIn);
        Page(scene, "restore", "Restore", "Restoring purchases is not available");
        // The restore action cannot be tapped, so ActionButton is called directly; it only logs
        // that nothing was restored and leaves ads not removed.
        Assert.False(scene.Tap("ExtraInfo.action"));
        StringWriter log = new StringWriter();
        TextWriter err = Console.Error;
        Console.SetError(log);
        try { e.ActionButton(); } finally { Console.SetError(err); }
        Assert.Contains("RestorePurchases: nothing was restored.", log.ToString());
        Assert.False(scene.gameController.AreADsRemoved);
        Page(scene, "language", "Language", "Choose your language.");
        Page(scene, "support", "Support", "Send us an email");
        Assert.True(scene.Tap("ExtraInfo.action"));
        Page(scene, "website", "Website", "news and updates");
        Assert.True(scene.Tap("ExtraInfo.action"));
        // Comparing the whole list also shows that no other page's action opened a URL, and that
        // support opened before website.
        Assert.Equal(new[] { "mailto:support@gamesite.example?subject=Question", "http://gamesite.example" }, Application.OpenedURLs);
        Page(scene, "credits", "Credits", "Thank you for playing");
        Assert.True(scene.Tap("ExtraInfo.close"));
        Assert.False(e.panel.activeSelf);
        // An out-of-range page leaves the closed panel closed.
        e.ShowPanel(6);
        Assert.False(e.panel.activeSelf);
    }

    [Fact]
    public void PagesResetButtonsAndOffsetsAndAnOutOfRangePageDropsTheAction()
    {
        GameScene scene = OpenGearMenu();
        ExtraInfoPanelScript e = scene.extraInfo;
        Vector2 start = e.infoText.rectTransform.anchoredPosition;
        scene.Tap("GearMenu.language");
        Assert.True(e.langKorean.gameObject.activeSelf);
        Assert.False(e.actionButton.gameObject.activeSelf);
        scene.Tap("GearMenu.support");
        Assert.False(e.langKorean.gameObject.activeSelf);
        Assert.Equal("Email Us", e.actionButton.GetComponentInChildren<Text>().text);
        scene.Tap("GearMenu.credits");
        scene.Tap("GearMenu.facebook");
        // Facebook's text sits 30 units below the starting position, and its action reads "Log
        // In".
        Assert.Equal(start + new Vector2(0, -30), e.infoText.rectTransform.anchoredPosition);
        Assert.Equal("Log In", e.actionButton.GetComponentInChildren<Text>().text);
        scene.Tap("GearMenu.website");
        // Switching to page -1 after website clears the action, so ActionButton opens no URL.
        e.ShowPanel(-1);
        e.ActionButton();
        Assert.Empty(Application.OpenedURLs);
    }

    [Fact]
    public void ShareAnimatesThenPostsTheHighScoreAndCopyLinkCopiesIt()
    {
        GameScene scene = OpenGearMenu();
        ZPlayerPrefs.SetInt("HighHard5", 1234);
        Transform share = GameObject.Find("GearMenu.share").transform;
        Assert.True(scene.Tap("GearMenu.share"));
        // Right after the tap, the button is scaled down and nothing is posted; the login and the
        // post follow after 0.1 seconds of host time.
        Assert.InRange(share.localScale.x, 0.9f, 0.99f);
        Assert.Empty(FB.Shared);
        Host.Run(0.1f);
        Assert.True(FB.IsLoggedIn);
        SharedLink post = Assert.Single(FB.Shared);
        Assert.Equal(Link, post.link);
        Assert.Equal("My new high score: 1234", post.message);
        Assert.True(scene.Tap("GearMenu.copyLink"));
        Host.Run(0.1f);
        Assert.Equal(Link, GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void EachSharePostReadsTheScoreAnew()
    {
        // No HighHard5 is stored yet, so the first post reads 0 from GetInt; the second post reads
        // the new 2000.
        GameScene scene = OpenGearMenu();
        scene.Tap("GearMenu.share");
        Host.Run(0.1f);
        ZPlayerPrefs.SetInt("HighHard5", 2000);
        scene.Tap("GearMenu.share");
        Host.Run(0.1f);
        Assert.Equal(2, FB.Shared.Count);
        Assert.Equal("My new high score: 0", FB.Shared[0].message);
        Assert.Equal("My new high score: 2000", FB.Shared[1].message);
    }
}
