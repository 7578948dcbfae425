// The screens around play first, then the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Writes a score straight into the ranking store that Play.Start named in NCMB_STORE, without
    /// going through a screen.
    /// </summary>
    private static void Save(string name, int score) => new QuickRanking().SaveRanking(name, score, null);

    /// <summary>
    /// Opens the ranking screen in the running program and returns the screen after 32 frames.
    /// </summary>
    private static string Ranking()
    {
        Engine.Open("ranking");
        return Play.Do("run 32");
    }

    [Fact]
    public void Logo_FadesInFetchesTheRankingAndGoesToTheTitle()
    {
        Play.Start();
        Save("AHEAD", 50);
        // After 31 frames the fade is fully clear and the saved entry has been fetched; the logo
        // lasts through frame 239 and the title comes on frame 240.
        Play.Do("run 31");
        Assert.Equal(0, GameObject.Find("fade").GetComponent<SpriteRenderer>().color.a);
        Assert.Contains("AHEAD : 50", GameObject.Find("QuickRanking").GetComponent<QuickRanking>().GetRankingByText());
        Assert.Contains("scene: logo", Play.Do("run 208"));
        Assert.Contains("scene: title", Play.Do("run 1"));
    }

    [Theory]
    [InlineData("Button_NewGame", "game", 0)]
    [InlineData("Button_Continue", "ssel", 1)]
    [InlineData("Button_Ranking", "ranking", 9)]
    [InlineData("Button_Manual", "manual", 9)]
    [InlineData("Button_STest", "stest", 9)]
    public void Title_PressedButtonBlinksFadesAndOpensItsScreen(string button, string scene, int mode)
    {
        Play.Start();
        string title = Play.Do("run 241");
        Assert.Contains("Copyright: (C) Example Studio 2018-" + DateTime.Now.Year, title);
        Assert.Contains("music: bgm00", title);
        // Setting gamem to 9 first lets the last assert show which buttons set it: New Game 0,
        // Continue 1, the others leave it.
        Game_FinishJudge.gamem = 9;
        SpriteRenderer pressed = GameObject.Find(button).GetComponent<SpriteRenderer>();
        // The click plays se01 and darkens the button's red to 0.5; 5 frames later it is back to
        // 1, 93 after that the fade is opaque, and within 6 more the scene changes.
        Assert.Contains("se: se01", Play.Do("click " + button, "run 1"));
        Assert.Equal(0.5f, pressed.color.r);
        Play.Do("run 5");
        Assert.Equal(1f, pressed.color.r);
        Play.Do("run 93");
        Assert.Equal(1f, GameObject.Find("fade").GetComponent<SpriteRenderer>().color.a);
        Assert.Contains("scene: " + scene, Play.Do("run 6"));
        Assert.Equal(mode, Game_FinishJudge.gamem);
    }

    [Fact]
    public void FieldSelect_PicksAFieldAndPlaysItInPracticeMode()
    {
        Play.Open("ssel");
        Assert.Contains("CharParent_StageTrack: 01", Play.Do("run 1"));
        // The field number starts at 01 and two Next clicks make it 03; Play fades to the game
        // scene with the practice mode set here unchanged and bgm01 starting with the banner.
        Assert.Contains("CharParent_StageTrack: 03", Play.Do("click Button_BNext", "click Button_BNext"));
        Game_FinishJudge.gamem = 1;
        Play.Do("click Button_BPlay", "run 105");
        Assert.Contains("CharParent_FloorI: FIELD 03", Play.Do("run 1"));
        Assert.Equal(1, Game_FinishJudge.gamem);
        Assert.Contains("music: bgm01", Host.Screen());
    }

    [Theory]
    [InlineData("ssel", "Button_BPrev", "Button_BNext", "CharParent_StageTrack", "20", "01")]
    [InlineData("stest", "Button_BPrev", "Button_BNext", "CharParent_BGMTrack", "16", "00")]
    [InlineData("stest", "Button_SPrev", "Button_SNext", "CharParent_SETrack", "08", "00")]
    public void Selections_WrapBothWays(string scene, string prev, string next, string shown, string last, string first)
    {
        Play.Open(scene);
        // Prev from the first entry wraps to the last (fields 01-20, BGM 00-16, sound effects
        // 00-08), and Next from the last back to the first.
        Assert.Contains(shown + ": " + last + "\n", Play.Do("run 1", "click " + prev));
        Assert.Contains(shown + ": " + first + "\n", Play.Do("click " + next));
    }

    [Fact]
    public void OkButtons_GoBackToTheTitle()
    {
        foreach (string scene in new[] { "ssel", "submit" })
        {
            Play.Open(scene);
            Assert.Contains("scene: title", Play.Do("run 1", "click Button_OK", "run 105"));
        }
    }

    [Fact]
    public void Submit_ShowsTheScoreAndSavesTheNameOncePerVisit()
    {
        // The score shows in six digits; a second send on one visit saves nothing, a new visit
        // saves again, and of equal scores the earlier stays first.
        Game_FinishJudge.score = 1234;
        Play.Open("submit");
        string screen = Play.Do("run 1", "type KIURI", "send", "type OTHER", "send");
        Assert.Contains("CharParent_SScoreNC: SCORE SUBMIT", screen);
        Assert.Contains("YourScore: あなたのスコア : 001234", screen);
        Assert.Contains("Game_Ranking: 1. KIURI : 1234\n\n", Ranking());
        Engine.Open("submit");
        Play.Do("run 1", "type OTHER", "send");
        Assert.Contains("Game_Ranking: 1. KIURI : 1234\n2. OTHER : 1234\n\n", Ranking());
    }

    [Fact]
    public void Ranking_ShowsTheTopTenHighestFirstAndKeepsThemAcrossRuns()
    {
        Play.Start();
        string store = Environment.GetEnvironmentVariable("NCMB_STORE");
        // Scores 100 to 1100 plus 550 from submit; a restart on the same store keeps them, and
        // only the top ten show, so P1 and P2 drop out.
        for (int i = 1; i <= 11; i++) Save("P" + i, i * 100);
        Game_FinishJudge.score = 550;
        Engine.Open("submit");
        Play.Do("run 1", "type NEW", "send");
        Play.Start(store: store);
        string screen = Ranking();
        Assert.Contains("CharParent_SimpleMNC: SCORE RANKING", screen);
        Assert.Contains("Game_Ranking: 1. P11 : 1100\n2. P10 : 1000\n3. P9 : 900\n4. P8 : 800\n5. P7 : 700\n6. P6 : 600\n7. NEW : 550\n8. P5 : 500\n9. P4 : 400\n10. P3 : 300\n\n", screen);
        // A click anywhere leads to the title within 46 frames.
        Assert.Contains("scene: title", Play.Do("click 0 0", "run 46"));
    }

    [Fact]
    public void Manual_ShowsItsTitleAndAClickGoesBack()
    {
        Play.Open("manual");
        Assert.Contains("CharParent_SimpleMNC: SIMPLE MANUAL", Play.Do("run 1"));
        Assert.Contains("scene: title", Play.Do("click 0 0", "run 46"));
    }

    [Fact]
    public void SoundTest_PlaysTheChosenTracksAndStopsTheMusicOnLeaving()
    {
        Play.Open("stest");
        // By these asserts BGM track 02 plays bgm01 and track 00 stops the music, while Prev from
        // SE 00 gives 08, which plays se08; after OK the title plays its own bgm00.
        string screen = Play.Do("run 1", "click Button_BNext", "click Button_BNext", "click Button_BPlay", "click Button_SPrev", "click Button_SPlay");
        Assert.Contains("CharParent_STestNC: SOUND TEST MODE", screen);
        Assert.Contains("music: bgm01", screen);
        Assert.Contains("se: se08", screen);
        Assert.Contains("music: none", Play.Do("click Button_BPrev", "click Button_BPrev", "click Button_BPlay"));
        Play.Do("click Button_BPrev", "click Button_BPlay", "click Button_OK", "run 106");
        Assert.Contains("scene: title", Host.Screen());
        Assert.Contains("music: bgm00", Host.Screen());
    }

    [Fact]
    public void CSVReader_ReplacesWhatTheLastReadLeft()
    {
        CSVReader reader = new CSVReader();
        // Reading a second file leaves only its rows: 8 of them, the first holding two values of
        // 7.
        reader.CSVRead("Stages/f01");
        reader.CSVRead("Stages/i01");
        Assert.Equal(8, reader.csvDatas.Count);
        Assert.Equal(new[] { "7", "7" }, reader.csvDatas[0]);
    }
}
