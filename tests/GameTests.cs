// Play on a field first, then the rules it rests on. The start is chip (1, 28),
// field pixels (24, 456); chips 3-4 of rows 25-26 are a pillar of wall.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Puts the item on chip (2, 28), beside the start chip, holds right for one move so the player
    /// steps onto it, and returns the screen at the release.
    /// </summary>
    private static string Take(int item)
    {
        Game_StageInit.fld[28 * Game_StageInit.fldw + 2] = item;
        Play.Do("hold Arrow_X 1");
        Play.Ticks(1);
        return Play.Do("release Arrow_X");
    }

    [Fact]
    public void Field_IsBuiltFromItsFilesShowsItsBannerThenPlaysAndTheViewFollows()
    {
        // With frames: 1 the banner is still up; Play.Field set zanki to 4, yet the screen shows
        // 03, one fewer, as zanki 3 shows as 02 further on.
        Play.Field(0, frames: 1);
        string screen = Host.Screen();
        foreach (string shown in new[] { "FloorI: FIELD 01", "Floor: 01", "Time: 02250", "Score: 000000", "Lives: 03" })
        {
            Assert.Contains("CharParent_" + shown + "\n", screen);
        }
        // Chip (3, 26) is part of the wall pillar and holds 2; its floor neighbour holds 1.
        Assert.Equal((2, 1), (Play.Chip(3, 26), Play.Chip(2, 26)));
        Assert.Equal(45 * 45, GameObject.Find("BGParent_Main").transform.childCount);
        Assert.Equal(0f, Play.Player.transform.position.y, 3);
        // Frame 240 still shows the banner; on frame 241, where Play.Field stops by default, it
        // clears and the field music starts.
        Assert.Contains("CharParent_FloorI: FIELD 01", Play.Do("run 239"));
        Assert.Contains("CharParent_FloorI: \n", screen = Play.Do("run 1"));
        Assert.Contains("music: bgm02", screen);
        Play.Park();
        // Thirty frames are ten moves of 4 pixels, so myy goes from 456 to 416; the player stays
        // near world y 0 while the background moves to -4.16, 100 field pixels to a world unit.
        Play.Do("hold Arrow_Y -1", "run 30");
        Assert.Equal(416, Game_FieldScrl.myy);
        Assert.InRange(Play.Player.transform.position.y, -0.04f, 0.04f);
        Assert.Equal(-4.16f, GameObject.Find("BGParent_Main").transform.position.y, 3);
    }

    [Fact]
    public void Move_ArrowsMoveThePlayerFourPixelsAMove()
    {
        Play.Field(0);
        Play.Park();
        Play.Do("hold Arrow_X 1");
        // Five moves of 4 pixels: 24 + 20 = 44.
        Play.Ticks(5);
        Assert.Equal((44, 456), (Game_FieldScrl.myx, Game_FieldScrl.myy));
    }

    [Fact]
    public void Move_WallsBlockAndTheFieldWraps()
    {
        Play.Field(0);
        Play.Park();
        // On row 424, ten moves right would reach 64, but the player stops at 40, short of chip 3,
        // which starts at pixel 48.
        Play.Player.SetPos(new Vector3(24, 424, 0));
        Play.Do("hold Arrow_X 1");
        Play.Ticks(10);
        Assert.Equal(40, Game_FieldScrl.myx);
        // From x 8, four moves left would give -8; the field wraps it to 472, which is -8 + 480.
        Play.Player.SetPos(new Vector3(8, 456, 0));
        Play.Do("hold Arrow_X -1");
        Play.Ticks(4);
        Assert.Equal(472, Game_FieldScrl.myx);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(3, 10)]
    public void Shoot_AClickFiresTowardItAndAHitEnemyDies(int effect, int score)
    {
        Play.Field(0);
        Play.Park();
        Play.Enemies[0].SetPos(new Vector3(72, 456, 0));
        Play.Ticks(1);
        // Effect 3 makes the kill worth 10 rather than the 5 it gives with effect 0.
        Game_FinishJudge.itn = effect;
        Game_FinishJudge.itt = 100;
        Assert.Contains("KBall", Play.Do("click 1.28 0", "run 12"));
        Play.Ticks(4);
        Assert.Equal(score, Game_FinishJudge.score);
        Play.Ticks(20);
        Assert.Equal(1, Game_FinishJudge.enemyc);
        Assert.Single(Play.Enemies);
        Assert.DoesNotContain("KBall", Host.Screen());
    }

    [Fact]
    public void Shoot_WallsStopShots()
    {
        Play.Field(0);
        Play.Park();
        // The pillar's pixels 48 to 79 lie between player and enemy on row 424, so the shot scores
        // nothing and both enemies remain.
        Play.Player.SetPos(new Vector3(24, 424, 0));
        Play.Enemies[0].SetPos(new Vector3(104, 424, 0));
        Play.Ticks(1);
        Play.Do("click 1.6 0");
        Play.Ticks(12);
        Assert.Equal(0, Game_FinishJudge.score);
        Assert.Equal(2, Play.Enemies.Length);
    }

    [Fact]
    public void Enemies_TouchCostsALifeThenTheresAShortInvincibility()
    {
        Play.Field(0);
        Play.Park();
        // An enemy on the player takes a life within two moves, from 4 to 3.
        Play.Enemies[0].SetPos(new Vector3(24, 456, 0));
        Play.Ticks(2);
        Assert.Equal(3, Game_FinishJudge.zanki);
        Assert.Contains("CharParent_Lives: 02", Host.Screen());
        // The loss is followed by invincibility that outlasts 57 moves but ends before 67, when
        // the unmoving enemy takes another life.
        Play.Ticks(55);
        Assert.Equal(3, Game_FinishJudge.zanki);
        Play.Ticks(10);
        Assert.Equal(2, Game_FinishJudge.zanki);
    }

    [Theory]
    [InlineData(2, 4, 0, 2)]
    [InlineData(4, 4, 5, 1)]
    public void Enemies_TouchHarmsNothingWhileInvincibleAndKillsWhileBouncing(int effect, int lives, int score, int enemies)
    {
        Play.Field(0);
        Play.Park();
        // Effect 2 leaves lives, score and enemies as they were; effect 4 turns the touch into a
        // kill worth 5 with no life lost.
        Game_FinishJudge.itn = effect;
        Game_FinishJudge.itt = 100;
        Play.Enemies[0].SetPos(new Vector3(24, 456, 0));
        Play.Ticks(25);
        Assert.Equal((lives, score, enemies), (Game_FinishJudge.zanki, Game_FinishJudge.score, Play.Enemies.Length));
    }

    [Fact]
    public void Enemies_AreBornOffWallsAndAwayFromTheStart()
    {
        // Field 19 starts with 18 enemies of 7 kinds, none in columns 0-2 or rows 27-29 around the
        // start chip, each on a chip of value 19.
        Play.Field(19);
        Assert.Equal(18, Play.Enemies.Length);
        Assert.Equal(7, Play.Enemies.Select(e => e.GetNum()).Distinct().Count());
        foreach (Vector3 at in Play.Enemies.Select(e => e.GetPos()))
        {
            int x = (int)at.x / 16, y = (int)at.y / 16;
            Assert.DoesNotContain(x, new[] { 0, 1, 2 });
            Assert.DoesNotContain(y, new[] { 27, 28, 29 });
            Assert.Equal(19, Play.Chip(x, y));
        }
    }

    [Fact]
    public void Items_AppearOnTheSlotsThenGo()
    {
        Play.Field(0);
        Play.Park();
        // With itemc at 199 the next move puts one item, 22 to 26, on both slots, and the view's
        // sprite follows the chip; at 499 both slots go back to 1.
        Game_FinishJudge.itemc = 199;
        Play.Ticks(1);
        int item = Play.Chip(7, 22);
        Assert.InRange(item, 22, 26);
        Assert.Equal(item, Play.Chip(13, 28));
        Assert.Equal("chip" + item, GameObject.Find("BGParent_Main").transform.GetChild(22 * 45 + 7).GetComponent<SpriteRenderer>().sprite.name);
        Game_FinishJudge.itemc = 499;
        Play.Ticks(1);
        Assert.Equal((1, 1), (Play.Chip(7, 22), Play.Chip(13, 28)));
    }

    [Theory]
    [InlineData(22)]
    [InlineData(23)]
    [InlineData(24)]
    [InlineData(25)]
    public void Items_TakingOneScoresAndGivesItsEffectWithItsMusicForAWhile(int item)
    {
        Play.Field(0);
        Play.Park();
        // Taking one item clears both slots; item 22, for example, plays bgm09, scores 10 and sets
        // effect 1.
        Game_StageInit.fld[22 * Game_StageInit.fldw + 7] = item;
        Assert.Contains("music: bgm" + (item - 13).ToString("D2"), Take(item));
        Assert.Equal((10, item - 21), (Game_FinishJudge.score, Game_FinishJudge.itn));
        Assert.Equal(1, Play.Chip(7, 22));
        if (item == 22)
        {
            // Effect 1 doubles the player's speed to 8 and gives the parked enemy 1; when it ends
            // the enemy gets 3, not Park's 0.
            Assert.Equal((8, 1), (Play.Player.GetSpd(), Play.Enemies[0].GetSpd()));
        }
        // The effect is still on 499 moves after the take and off one move later, when bgm02
        // returns.
        Play.Ticks(499);
        Assert.Equal(item - 21, Game_FinishJudge.itn);
        Play.Ticks(1);
        Assert.Equal(0, Game_FinishJudge.itn);
        Assert.Contains("music: bgm02", Host.Screen());
        Assert.Equal((4, item == 22 ? 3 : 0), (Play.Player.GetSpd(), Play.Enemies[0].GetSpd()));
    }

    [Fact]
    public void Items_TheLifeItemGivesALife()
    {
        Play.Field(0);
        Play.Park();
        // Item 26 adds a life, zanki 5 shown as 04, and scores 10 with no effect.
        Assert.Contains("CharParent_Lives: 04", Take(26));
        Assert.Equal((10, 0), (Game_FinishJudge.score, Game_FinishJudge.itn));
    }

    [Fact]
    public void ExtraLives_ComeAt1000_3500_6000()
    {
        Play.Field(0);
        Play.Park();
        // Scores 1000, 3500 and 6000 each give a life and raise extends by 2500, so lives go from
        // 4 to 7, extends ends at 8500, and se08 plays three times.
        foreach (int score in new[] { 999, 1000, 3499, 3500, 5999, 6000 })
        {
            Game_FinishJudge.score = score;
            Host.Command("run 1");
        }
        Assert.Equal((7, 8500), (Game_FinishJudge.zanki, Game_FinishJudge.extends));
        Assert.Contains("se: se08 se08 se08", Host.Screen());
    }

    [Fact]
    public void Pause_StopsPlayAndResumesIt()
    {
        Play.Field(0);
        Play.Park();
        // One frame with Pause held toggles pause: the timer holds at 2250 through ten paused
        // moves and is 11 lower after the second press and ten more moves.
        Play.Do("hold Pause", "run 1", "release Pause");
        Play.Ticks(10);
        Assert.Equal(2250, Game_FinishJudge.timer);
        Play.Do("hold Pause", "run 1", "release Pause");
        Play.Ticks(10);
        Assert.Equal(2239, Game_FinishJudge.timer);
    }

    [Theory]
    [InlineData(0, 0, "scene: game", "CharParent_FloorI: FIELD 02")]
    [InlineData(19, 0, "scene: ending", "music: bgm13")]
    [InlineData(0, 1, "scene: title", "music: bgm13")]
    public void FieldClear_GivesTheTimeBonusThenTheNextFieldTheEndingOrTheTitle(int stage, int mode, string scene, string shown)
    {
        Play.Field(stage, mode);
        // With no enemies left the field is cleared, and a timer of 301 leaves a score of 000100;
        // 275 frames later comes field 02, the ending after field 19, or the title in practice
        // mode.
        Game_FinishJudge.enemyc = 0;
        Game_FinishJudge.timer = 301;
        string screen = Play.Do("run 1");
        Assert.Contains("CharParent_FloorI: FIELD CLEAR", screen);
        Assert.Contains("CharParent_Score: 000100", screen);
        Assert.Contains("music: bgm13", screen);
        screen = Play.Do("run 275");
        Assert.Contains(scene, screen);
        Assert.Contains(shown, screen);
    }

    [Theory]
    [InlineData(0, "scene: submit")]
    [InlineData(1, "scene: title")]
    public void GameOver_GoesToSubmitInNormalModeAndToTheTitleInPractice(int mode, string scene)
    {
        Play.Field(0, mode);
        // With no lives left the music stops; 275 frames later normal mode goes to submit and
        // practice mode to the title.
        Game_FinishJudge.zanki = 0;
        string screen = Play.Do("run 1");
        Assert.Contains("CharParent_FloorI: GAME OVER", screen);
        Assert.Contains("music: none", screen);
        Assert.Contains(scene, Play.Do("run 275"));
    }

    [Fact]
    public void Touch_ArrowAndPauseButtonsAndATapOnTheField()
    {
        Play.Field(0, touch: true);
        Play.Park();
        // Thirty frames on the right-arrow button are ten moves: 24 + 40 = 64.
        Play.Do("touch Button_ArrowRight 30");
        Assert.Equal(64, Game_FieldScrl.myx);
        Assert.Contains("KBall", Play.Do("touch 1.28 0 1", "run 9"));
        Play.Do("touch Button_Pause 1");
        Assert.True(Game_FinishJudge.pausef);
    }
}
