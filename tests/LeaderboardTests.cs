/*
 * Checks the leaderboard screens, the per-player board view and the tutorial achievement against a
 * scene whose leaderboard is read from a tab-separated file. The helpers write those lines and
 * start a scene signed in as "me" with the tour marked seen. They also read the shown rows back as
 * rank-plus-name strings, so a whole board compares in one assertion. Scores() seeds mode 5 with
 * ten friends scoring 1000 to 1009, plus alice, bob, me and a non-friend, and mode 3 with three
 * players; most expected ranks below are traced from that set. The tutorial tests drive the lesson
 * by tapping named triggers and the continue blinker.
 */
using System;
using System.IO;
using System.Linq;
using Leaderboards;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests
{
    /// <summary>
    /// Default board tag for seeded rows, 64 characters read one per cell, column by column. Column
    /// c, row r is character 8c+r, which is how the cell checks in the tag test line up: column 0
    /// row 1 is the second character, column 7 row 7 the last.
    /// </summary>
    private const string Tag = "a11111111111111111111111111111111111111111111111111111111111111~";

    /// <summary>
    /// Fields are joined by tabs in the order mode, player, score, two fixed values, a round-trip
    /// "o" timestamp, friend flag and tag. daysAgo moves the timestamp back, which the daily filter
    /// acts on: alice's three-day-old mode 5 score leaves the daily board.
    /// </summary>
    private static string Line(int mode, string player, int score, bool friend, int daysAgo = 0, string tag = Tag)
    {
        return string.Join("\t", mode, player, score, 27, 4, DateTime.UtcNow.AddDays(-daysAgo).ToString("o"), friend, tag);
    }

    /// <summary>
    /// The file is written into the fresh data directory before the scene is built and started, so
    /// it is already there when Start runs. TourSeen skips the first-launch tour, and Player signs
    /// the scene in as "me".
    /// </summary>
    private static GameScene SignedIn(params string[] lines)
    {
        string dir = TestScene.Fresh();
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "leaderboard.txt"), lines);
        ZPlayerPrefs.SetInt("TourSeen", 1);
        LeaderboardService.Player = "me";
        GameScene scene = GameScene.Build();
        scene.Start();
        return scene;
    }

    private static GameScene Scores()
    {
        // Bob's row carries the malformed tag "bad", and the stranger is no friend, so the
        // stranger appears only on the global board.
        return SignedIn(Enumerable.Range(0, 10).Select(i => Line(5, "f" + i, 1000 + i, true)).Concat(new[]
        {
            Line(5, "me", 500, false), Line(5, "alice", 900, true, 3), Line(5, "bob", 700, true, 0, "bad"),
            Line(5, "stranger", 1200, false), Line(3, "alice", 300, true), Line(3, "me", 200, false), Line(3, "stranger", 400, false)
        }).ToArray());
    }

    private static PlayerItemController[] Rows(GameObject content) => content.GetComponentsInChildren<PlayerItemController>();

    /// <summary>
    /// Rank and name are joined with no separator, so f9 at rank 1 reads "1f9".
    /// </summary>
    private static string Board(GameObject content) => string.Join(" ", Rows(content).Select(r => r.rankText.text + r.nameText.text));

    /// <summary>
    /// All texts of one board cell joined by a space, such as "3 lv2".
    /// </summary>
    private static string Cell(GameObject[] column, int row) => string.Join(" ", column[row].GetComponentsInChildren<Text>().Select(t => t.text));

    [Fact]
    public void SignedOutTabsShowTheWarning()
    {
        // Started without a player, so the scene is signed out.
        GameScene scene = TestScene.Start();
        Assert.True(scene.Tap("Highscores.tabFriends"));
        Assert.Contains("Highscores.warning: Sign in", scene.Screen());
        Assert.Empty(Rows(scene.scoreList.contentPanelFriends));
        Assert.True(scene.Tap("Highscores.tabOwn"));
        Assert.False(scene.scoreList.warningText.gameObject.activeSelf);
        Assert.True(scene.Tap("Highscores.tabGlobal"));
        Assert.True(scene.scoreList.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void FriendsAndGlobalTabsListTheRightRows()
    {
        GameScene scene = Scores();
        Assert.True(scene.Tap("Highscores.tabFriends"));
        // Only friends count and only ten rows are shown: the stranger's 1200 is left out, and f9
        // with 1009 leads.
        Assert.Equal("1f9 2f8 3f7 4f6 5f5 6f4 7f3 8f2 9f1 10f0", Board(scene.scoreList.contentPanelFriends));
        Assert.Equal("1009", Rows(scene.scoreList.contentPanelFriends)[0].scoreText.text);
        // The player view ends the ten-row window at the player's own row, which is listed
        // although "me" is not a friend. That gives ranks 4 to 13: alice 900 and bob 700 come just
        // above me at 13.
        Assert.True(scene.Tap("Highscores.player"));
        Assert.Equal("4f6 5f5 6f4 7f3 8f2 9f1 10f0 11alice 12bob 13me", Board(scene.scoreList.contentPanelFriends));
        Assert.True(scene.Tap("Highscores.daily"));
        // With daily on, alice's three-day-old score drops out, so bob and me move up one and the
        // window shifts to ranks 3 to 12.
        Assert.Equal("3f7 4f6 5f5 6f4 7f3 8f2 9f1 10f0 11bob 12me", Board(scene.scoreList.contentPanelFriends));
        // Mode 3 holds one friend and the player. The chosen mode carries over to the global tab,
        // where the stranger's 400 leads.
        Assert.True(scene.Tap("Highscores.mode3"));
        Assert.Equal("1alice 2me", Board(scene.scoreList.contentPanelFriends));
        Assert.True(scene.Tap("Highscores.tabGlobal"));
        Assert.Equal("1stranger 2alice 3me", Board(scene.scoreList.contentPanelGlobal));
        Assert.False(scene.scoreList.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void ViewOpensTheRowsBoardAndCloseHidesIt()
    {
        GameScene scene = Scores();
        MetaBoardCreator board = scene.metaBoard;
        Assert.True(scene.Tap("Highscores.tabFriends"));
        Assert.True(scene.Tap("Highscores.player"));
        PlayerItemController[] rows = Rows(scene.scoreList.contentPanelFriends);
        // rows[7] is alice at rank 11, because index 0 of the player window is rank 4.
        Host.Tap(rows[7].button);
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal(new[] { "alice", "11", "900" }, new[] { board.playerName.text, board.rank.text, board.score.text });
        // These cells take the tag's first character, a middle '1' (column 3, row 5) and the
        // closing '~', which shows as unknown.
        Assert.Equal(new[] { "3 lv2", "1 lv1", "? lv?" }, new[] { Cell(board.column0, 0), Cell(board.column3, 5), Cell(board.column7, 7) });
        Assert.True(scene.Tap("MetaBoard.close"));
        Assert.False(board.gameObject.activeSelf);
        // ShowBoardTest fills the board with fixed sample values, whatever was shown before.
        board.ShowBoardTest();
        Assert.Equal(new[] { "Tester", "39", "59128", "2187 lv8" }, new[] { board.playerName.text, board.rank.text, board.score.text, Cell(board.column0, 0) });
        Host.Tap(rows[8].button);
        // Bob's "bad" tag gives the same fallback as ben's rejected tag in the tag test: an "8
        // lv2" cell at column 4, row 4, with the other checked cells empty.
        Assert.Equal(new[] { "bob", "8 lv2", "0 lv0", "0 lv0" }, new[] { board.playerName.text, Cell(board.column4, 4), Cell(board.column0, 0), Cell(board.column4, 3) });
    }

    [Fact]
    public void OwnRecordsShowThePlayersPublicScorePerMode()
    {
        GameScene scene = Scores();
        // ownRecords holds one row per mode, index 0 for mode 3 up to index 4 for mode 7. Each row
        // is ranked among all players of that mode, not only friends: me is third of three in mode
        // 3 and fourteenth of fourteen in mode 5.
        PlayerItemController[] own = scene.ownRecords;
        Assert.Equal(new[] { "3", "me", "200" }, new[] { own[0].rankText.text, own[0].nameText.text, own[0].scoreText.text });
        Assert.Equal(new[] { "14", "500" }, new[] { own[2].rankText.text, own[2].scoreText.text });
        // Modes 4, 6 and 7 have no seeded rows.
        Assert.All(new[] { own[1], own[3], own[4] }, r => Assert.Equal("No board data", r.viewButtonText.text));
        // Record 4 has no data, so its view button opens no board.
        Assert.True(scene.Tap("Highscores.record4.view"));
        Assert.False(scene.metaBoard.gameObject.activeSelf);
        Assert.True(scene.Tap("Highscores.record5.view"));
        Assert.Equal(new[] { "me", "14", "5" }, new[] { scene.metaBoard.playerName.text, scene.metaBoard.rank.text, scene.metaBoard.modeNum.text });
        // Fetching mode 4 into the first record replaces its mode 3 contents. After a second the
        // row reports no data and its name, score and block texts are cleared.
        own[0].GetPlayerScoreAndMeta(4);
        Host.Run(1f);
        Assert.Equal(new[] { "No board data", "", "", "" }, new[] { own[0].viewButtonText.text, own[0].nameText.text, own[0].scoreText.text, own[0].highBlockText.text });
    }

    [Fact]
    public void BoardTagsDecodeEmptyTopAndUnknownCellsAndRejectForeignCharacters()
    {
        // ann's tag starts with 'Z', then '0', and ends with '~'. ben's tag starts with '!', a
        // character the tag does not accept, so his whole tag is rejected.
        GameScene scene = SignedIn(Line(7, "ann", 90, true, 0, "Z0" + new string('1', 61) + "~"), Line(7, "ben", 80, true, 0, "!" + new string('1', 63)));
        MetaBoardCreator board = scene.metaBoard;
        Assert.True(scene.Tap("Highscores.tabFriends"));
        Assert.True(scene.Tap("Highscores.mode7"));
        PlayerItemController[] rows = Rows(scene.scoreList.contentPanelFriends);
        Host.Tap(rows[0].button);
        Assert.Equal(new[] { "729 lv7", "0 lv0", "1 lv1", "? lv?" }, new[] { Cell(board.column0, 0), Cell(board.column0, 1), Cell(board.column4, 4), Cell(board.column7, 7) });
        GameController gc = scene.gameController;
        // The cell colour is looked up in colorSets under the current scheme: index 6 for this
        // cell, index 8 for ben's fallback cell below.
        Assert.Equal(gc.colorSets[gc.colorScheme, 6], board.column0[0].GetComponent<Image>().color);
        Assert.Equal(18, board.column0[0].GetComponentInChildren<Text>().fontSize);
        Host.Tap(rows[1].button);
        Assert.Equal(new[] { "ben", "0 lv0", "8 lv2" }, new[] { board.playerName.text, Cell(board.column0, 0), Cell(board.column4, 4) });
        Assert.Equal(gc.colorSets[gc.colorScheme, 8], board.column4[4].GetComponent<Image>().color);
    }

    [Fact]
    public void FinishingTheTutorialUnlocksItsAchievementOnce()
    {
        GameScene scene = TestScene.Start(player: "me");
        Assert.True(scene.Tap("CardTraining.new"));
        // Non-empty entries tap that step's trigger; empty entries wait for the continue blinker
        // and tap it.
        foreach (string step in new[] { "11", "12", "", "", "", "11", "21", "", "", "", "11", "01", "" })
        {
            if (step.Length > 0) Assert.True(scene.Tap("Tutorial.trigger" + step));
            else Continue(scene);
        }
        // The unlock is not immediate after the last step. After ten more seconds the achievements
        // file holds exactly one entry.
        Assert.False(LeaderboardService.IsUnlocked("tutorial"));
        Host.Run(10f);
        Assert.Equal(new[] { "tutorial" }, File.ReadAllLines(LeaderboardService.AchievementsFile));
        // Exiting afterwards must not write the achievement a second time.
        Assert.True(scene.Tap("Tutorial.exit"));
        Host.Run(1f);
        Assert.False(scene.tutorial.tutorialPanel.activeSelf);
        Assert.Equal(new[] { "tutorial" }, File.ReadAllLines(LeaderboardService.AchievementsFile));
    }

    private static void Continue(GameScene scene)
    {
        GameObject blinker = scene.tutorial.continueBlinker.gameObject;
        // The 1000-frame cap keeps a blinker that never shows from looping forever; the tap then
        // lands regardless, and 0.3 s lets the next message appear.
        for (int i = 0; i < 1000 && !blinker.activeSelf; i++) Host.Frame();
        Host.Tap(blinker);
        Host.Run(0.3f);
    }

    [Fact]
    public void AWrongTargetGoesBackAndSkippingUnlocksNothing()
    {
        GameScene scene = TestScene.Start(player: "me");
        TutorialScript t = scene.tutorial;
        Assert.True(scene.Tap("CardTraining.new"));
        // trigger11 is the first step's target and shows message02. trigger21 at the next step is
        // wrong and goes back to message01, while a wrong tap (trigger12) at the first step just
        // leaves it there.
        Assert.True(scene.Tap("Tutorial.trigger11"));
        Assert.True(t.message02.gameObject.activeSelf);
        Assert.True(scene.Tap("Tutorial.trigger21"));
        Assert.True(t.message01.gameObject.activeSelf);
        Assert.False(t.message02.gameObject.activeSelf);
        Assert.True(scene.Tap("Tutorial.trigger12"));
        Assert.True(t.message01.gameObject.activeSelf);
        Assert.True(scene.Tap("Tutorial.skip"));
        Host.Run(2f);
        Assert.False(t.tutorialPanel.activeSelf);
        Assert.False(LeaderboardService.IsUnlocked("tutorial"));
    }
}
