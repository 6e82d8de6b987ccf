/*
 * Checks LanguageController by reading the src folder's C# sources to find what to test: the
 * labels that ChangeLanguage writes, and every text code passed to GetText, GetDoubleText or
 * SetNewPercentLoaded. Labels are checked for font and script in English, Japanese and Korean.
 * Every code must have a translation other than ":)" in each language.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// Walks up from the test binary's folder to the first folder holding
    /// src/LanguageController.cs; if there is none, Parent reaches null and this throws
    /// NullReferenceException.
    /// </summary>
    private static string Source(string file = "")
    {
        DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(d.FullName, "src", "LanguageController.cs"))) d = d.Parent;
        return Path.Combine(d.FullName, "src", file);
    }

    /// <summary>
    /// Cuts the source from ChangeLanguage's signature to GetText's and takes each name either from
    /// "name.text =" or from the second argument of GetText("code", name); GetField finds public
    /// fields only, so a label that is not a public field makes this throw.
    /// </summary>
    private static Text[] Labels(LanguageController lc)
    {
        string s = File.ReadAllText(Source("LanguageController.cs"));
        s = s.Substring(s.IndexOf("public int ChangeLanguage("), s.IndexOf("public string GetText(") - s.IndexOf("public int ChangeLanguage("));
        return Regex.Matches(s, @"(\w+)\.text =|GetText\(""\w+"", (\w+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).Distinct()
            .Select(n => (Text)typeof(LanguageController).GetField(n).GetValue(lc)).ToArray();
    }

    /// <summary>
    /// True if any character's code lies between from and to, inclusive.
    /// </summary>
    private static bool Has(string s, int from, int to) => s.Any(c => c >= from && c <= to);

    [Fact]
    public void StartShowsEveryLabelInEnglish()
    {
        GameScene scene = TestScene.Start();
        Text[] labels = Labels(scene.languageController);
        Assert.True(labels.Length > 100);
        Assert.All(labels, t =>
        {
            Assert.False(string.IsNullOrWhiteSpace(t.text));
            Assert.NotEqual(":)", t.text);
            // English labels must be plain ASCII, with no character at or above 128.
            Assert.False(Has(t.text, 128, char.MaxValue), t.text);
            Assert.Same(scene.languageController.englishFont, t.font);
        });
    }

    [Fact]
    public void LanguagePageButtonsSwitchEveryLabelAndBack()
    {
        GameScene scene = TestScene.Start();
        LanguageController lc = scene.languageController;
        Text[] labels = Labels(lc);
        string[] english = labels.Select(t => t.text).ToArray();
        Assert.True(scene.Tap("Gear"));
        Assert.True(scene.Tap("GearMenu.language"));
        Assert.True(scene.Tap("ExtraInfo.japanese"));
        // Japanese labels need characters from 0x3040 to 0x9FFF, the range holding kana and CJK
        // ideographs, unless they read "OK"; Korean labels need Hangul syllables.
        Assert.All(labels, t => Assert.True(t.font == lc.japaneseFont && (t.text == "OK" || Has(t.text, 0x3040, 0x9FFF)), t.name + ": " + t.text));
        Assert.True(scene.Tap("ExtraInfo.korean"));
        Assert.All(labels, t => Assert.True(t.font == lc.koreanFont && Has(t.text, 0xAC00, 0xD7A3), t.name + ": " + t.text));
        Assert.True(scene.Tap("ExtraInfo.english"));
        Assert.Equal(english, labels.Select(t => t.text));
        Assert.All(labels, t => Assert.Same(lc.englishFont, t.font));
    }

    [Fact]
    public void EveryCodeTheSourcesReadIsInAllThreeLanguages()
    {
        GameScene scene = TestScene.Start();
        LanguageController lc = scene.languageController;
        // The regex groups give one code per GetText, two per GetDoubleText and one from
        // SetNewPercentLoaded's second argument; Range adds modeDifficulty00 to modeDifficulty05,
        // followed by the card and tip codes.
        string[] codes = Directory.GetFiles(Source(), "*.cs").Select(File.ReadAllText)
            .SelectMany(s => Regex.Matches(s, @"Get(?:Double)?Text\(""(\w+)""(?:, ""(\w+)"")?|SetNewPercentLoaded\([^,]+, ""(\w+)""")
                .SelectMany(m => m.Groups.Cast<Group>().Skip(1).Where(g => g.Success).Select(g => g.Value)))
            .Concat(Enumerable.Range(0, 6).Select(i => "modeDifficulty0" + i))
            .Concat(scene.cards.SelectMany(c => new[] { c.buttonNewGame.labelId, c.buttonContinueGame.labelId }))
            .Concat(scene.loadingPanel.tipImageTextCodes).Distinct().ToArray();
        Assert.True(codes.Length > 140);
        Assert.Contains("loadingComplete", codes);
        Assert.Contains("warningLoseProgressPart2", codes);
        foreach (LANGUAGE language in new[] { LANGUAGE.ENGLISH, LANGUAGE.JAPANESE, LANGUAGE.KOREAN })
        {
            Assert.Equal(0, lc.ChangeLanguage(language));
            // Joining the missing codes makes a failure list them; ":)" is the text this test
            // treats as a missing translation.
            Assert.Equal("", string.Join(" ", codes.Where(c => lc.GetText(c) == ":)")));
        }
    }

    [Fact]
    public void SizedLabelsFollowTheLanguageAndUnknownButtonCodesChangeNothing()
    {
        GameScene scene = TestScene.Start();
        LanguageController lc = scene.languageController;
        int[] Sizes() => new[] { lc.facebookCancelButton.fontSize, lc.highscoreShareIncludeLink.fontSize, lc.facebookConfirmPost.fontSize };
        Assert.Equal(new[] { 17, 12, 24 }, Sizes());
        lc.ChangeLanguageViaButton(1);
        Assert.Equal(new[] { 13, 10, 22 }, Sizes());
        lc.ChangeLanguageViaButton(3);
        // Codes 3 and -1 change nothing: the score label keeps the Japanese text and font set by
        // button 1, and button 2 then restores the original sizes.
        lc.ChangeLanguageViaButton(-1);
        Assert.Equal("スコア", lc.guiScore.text);
        Assert.Same(lc.japaneseFont, lc.guiScore.font);
        lc.ChangeLanguageViaButton(2);
        Assert.Equal(new[] { 17, 12, 24 }, Sizes());
    }
}
