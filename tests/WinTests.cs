/*
 * Plays levels through the Play harness to cover the end of a level. Each test clears the level's
 * enemies, then drives the score screen's buttons. It then checks the score, time scale, banked
 * money, unlock counters and the scene that loads next. The fixed waits give the score screen and
 * scene changes time to finish before the asserts run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WinTests
{
    /// <summary>
    /// Health is zeroed first so that this single hit from the player's right hand is always the
    /// killing blow.
    /// </summary>
    static void KillLast(Play play, string enemy)
    {
        play.Get<CharacterParams>(enemy).health = 0;
        play.Do("hit " + enemy + "/Spine_Upper Player/RightHand/RightHand_Lower 45");
    }

    [Fact]
    public void KillingTheLastEnemyShowsTheScoreAndNextBanksAndUnlocks()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            // An earlier hit plus a 2.1-second wait let the score build before the final kill.
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 60", "wait 2.1");
            play.Get<CharacterParams>("Player").health = 50;
            KillLast(play, "Enemy1");
            // The last kill slows time to half speed, and the slowdown lasts until the next scene
            // loads.
            Assert.Equal(0.5f, Time.timeScale);
            play.Do("wait 1");
            Assert.True(play.Find("ScoreCanvas(Clone)/Score").activeSelf);
            int score = GameController.instance.score;
            Assert.True(score >= 5);
            Assert.Equal("Score  " + score, play.Get<Text>("ScoreCanvas(Clone)/Score/Score").text);
            Assert.Equal(string.Format("Time  0:{0:00}", (int)GameController.instance.time), play.Get<Text>("ScoreCanvas(Clone)/Score/Time").text);
            play.Do("wait 3");
            // fillAmount is compared to one decimal place, so small differences from 0.5 still
            // pass.
            Assert.Equal(0.5f, play.Get<Image>("ScoreCanvas(Clone)/Score/Stars").fillAmount, 1);

            // Pressing twice proves the coins double only once, after which the button hides.
            play.Do("send ScoreCanvas(Clone)/Score/DoubleCoins Press", "send ScoreCanvas(Clone)/Score/DoubleCoins Press");
            Assert.Equal(2 * score, GameController.instance.score);
            Assert.False(play.Find("ScoreCanvas(Clone)/Score/DoubleCoins").activeSelf);
            play.Do("send ScoreCanvas(Clone)/Score/Next Press", "wait 7");
            // The doubled score is what gets banked, and OpenedLevels rises from 0 to 1.
            Assert.Equal(2 * score, PlayerPrefs.GetInt("Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("OpenedLevels"));
            Assert.Equal("Level2", Engine.ActiveScene);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void DoubleCoinsOnALaterScoreScreenDoublesOnce()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            KillLast(play, "Enemy1");
            // Finishes Level1 with the coins doubled, then fights Level2 so its score screen is
            // the second one shown.
            play.Do("wait 3", "send ScoreCanvas(Clone)/Score/DoubleCoins Press", "send ScoreCanvas(Clone)/Score/Next Press", "wait 7").Fight();
            foreach (var enemy in new[] { "Enemy1", "Enemy2" }) KillLast(play, enemy);
            int score = GameController.instance.score;
            play.Do("wait 3", "send ScoreCanvas(Clone)/Score/DoubleCoins Press");
            Assert.Equal(2 * score, GameController.instance.score);
        }
    }

    [Fact]
    public void TheLastLevelReturnsToTheMenu()
    {
        using (var play = new Play().Enter("Level3").Fight())
        {
            foreach (var enemy in new[] { "Enemy1", "Enemy2" }) KillLast(play, enemy);
            // Time stays at normal speed until the last enemy dies.
            Assert.Equal(1, Time.timeScale);
            KillLast(play, "Enemy3");
            int score = GameController.instance.score;
            play.Do("wait 3", "send ScoreCanvas(Clone)/Score/Next Press", "wait 7");
            Assert.Equal("MainMenu", Engine.ActiveScene);
            // Finishing the last level leaves OpenedLevels unchanged at 0 but still banks the
            // undoubled score.
            Assert.Equal(0, PlayerPrefs.GetInt("OpenedLevels"));
            Assert.Equal(score, PlayerPrefs.GetInt("Money"));
        }
    }

    [Fact]
    public void TheMenuButtonBanksTheScoreAndReturns()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            KillLast(play, "Enemy1");
            play.Do("wait 3", "send ScoreCanvas(Clone)/Score/MainMenu Press", "wait 3");
            Assert.Equal("MainMenu", Engine.ActiveScene);
            // One kill on Level1 with no earlier hits is expected to bank 2.
            Assert.Equal(2, PlayerPrefs.GetInt("Money"));
        }
    }

    [Fact]
    public void HalloweenLevelsUnlockUnderTheirOwnKey()
    {
        using (var play = new Play().Enter("HLevel1").Fight())
        {
            KillLast(play, "Enemy1");
            // The unlock is saved by 4.5 seconds, before HLevel2 becomes active two seconds later.
            play.Do("wait 3", "send ScoreCanvas(Clone)/Score/Next Press", "wait 4.5");
            Assert.Equal(1, PlayerPrefs.GetInt("HOpenedLevels"));
            Assert.Equal(0, PlayerPrefs.GetInt("OpenedLevels"));
            play.Do("wait 2");
            Assert.Equal("HLevel2", Engine.ActiveScene);
        }
    }
}
