/*
 * Each test builds the example level with Level, sets axes or static script flags, moves time with
 * Play, Touch or Engine.Step, and then checks positions, counters, PlayerPrefs and recorded
 * achievements. Touch puts the player on a named object for one step, so a hit happens at a known
 * frame. Destroyed objects are tested as bools that read false.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's jobs on the example's level: flight, bounds, pickups, birds, the continue window
/// and the launch records.
/// </summary>
public class PlayerTests : LevelTest
{
    [Fact]
    public void FlightWaitsHalfASecondThenRisesAtSpeedLessATenthOfGravity()
    {
        Level();
        // Vertical is held throughout: at 0.4 s the height is still exactly the start, and by 0.6
        // s the player is rising.
        Engine.Axes["Vertical"] = 1;
        var start = Player.transform.position;
        Play(0.4f);
        Assert.Equal(start.y, Player.transform.position.y);
        Play(0.2f);
        // 6 less a tenth of the 9.81 gravity is 5.019, checked to three decimals.
        Assert.Equal(6f - 0.981f, Player.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void ConstraintsHoldThePlayerAndBubbleBelowMinusOne()
    {
        Level();
        var player = Player.transform;
        player.position = new Vector3(100, 20, 3);
        Engine.Step(0.02f);
        // The expected x, 1024 / 768 × 13 / 1.33 ≈ 13.03, assumes a 1024 by 768 screen; the
        // strings compare only two decimals, so float rounding cannot fail the check.
        Assert.Equal(new Vector3(1024f / 768 * 13 / 1.33f, 9.5f, 40).ToString(), player.position.ToString());

        player.position = new Vector3(0, -5, 40);
        Engine.Step(0.02f);
        // Below -1 the player is held at -2 and carries a Bubbles clone as its child.
        Assert.Equal(-2f, player.position.y);
        var bubbles = Engine.Find("Bubbles(Clone)");
        Assert.Same(player, bubbles.transform.parent);
        Assert.True(bubbles.transform.position.y <= -1);

        player.position = new Vector3(0, 3, 40);
        Play(0.9f);
        Assert.True(bubbles);
        Play(0.2f);
        Assert.False(bubbles);

        // After game over, with gravity on, the 9.5 ceiling no longer holds the player.
        ControlPlayer.gameOver = true;
        Player.GetComponent<Rigidbody>().useGravity = true;
        player.position = new Vector3(0, 20, 40);
        Engine.Step(0.02f);
        Assert.True(player.position.y > 19);
    }

    [Fact]
    public void CoinFlownThroughIsCountedButNotDuringHelp()
    {
        Level();
        var coin = Touch("Coin0");
        Engine.Step(0.02f);
        Assert.False(coin);
        Assert.StartsWith("1 Total Coins= 1", ScoreKeeper.msSingleton.coinTxtMesh.text);

        // During help a touched coin still vanishes, but the count stays at 1.
        HelpTutorial.isShowingHelp = true;
        coin = Touch("Coin1");
        Engine.Step(0.02f);
        Assert.False(coin);
        Assert.StartsWith("1 Total Coins= 1", ScoreKeeper.msSingleton.coinTxtMesh.text);
    }

    [Fact]
    public void MysteryBoxGivesOneRewardWithAnIconThatFadesAway()
    {
        Level();
        var gui = Gui;
        Touch("MysteryBox");
        // Bullets are divided by ten, so a bullet reward weighs the same in this sum as one life,
        // magnet or shield.
        Assert.Equal(1 + 1, gui.No_Of_Bullets / 10 + gui.No_Of_Lives + gui.No_Of_Magnets + gui.No_Of_Shields);
        Assert.Equal($"Bullets {gui.No_Of_Bullets} Lives {gui.No_Of_Lives} Magnets {gui.No_Of_Magnets} Shields {gui.No_Of_Shields}",
            gui.numbersText.text);

        // Single fails unless exactly one of the four reward icons was spawned.
        var icon = new[] { "BulletsIcon", "LifeIcon", "MagnetIcon", "ShieldIcon" }.Select(n => Engine.Find(n + "(Clone)")).Single(o => o != null);
        Play(5);
        Assert.False(icon);
    }

    [Fact]
    public void BirdWithoutLivesEndsTheRunOnTheLostScreen()
    {
        Level();
        Gui.No_Of_Lives = 0;
        var bird = Touch("BirdBody").transform.parent;
        float birdY = bird.position.y;
        Assert.True(ControlPlayer.gameOver);
        int distance = ScoreKeeper.distanceCovered;
        // With no lives the run ends at the hit; by 1.1 s the bird has fallen, Lost is playing and
        // no Continue window exists.
        Play(1.1f);
        Assert.True(bird.position.y < birdY - 1);
        Assert.True(Engine.Find("Lost").GetComponent<Animation>().isPlaying);
        Assert.Null(Engine.Find("Continue"));
        Play(2f);
        Assert.Equal(distance, ScoreKeeper.distanceCovered);
        Assert.Null(Player);
    }

    [Fact]
    public void ShieldKillsTheBirdAndReportsTheFirstKill()
    {
        Level();
        ControlPlayer.powerChosen = ControlPlayer.powers.kShield;
        var bird = Touch("BirdBody").transform.parent;
        Assert.False(bird.gameObject);
        Assert.False(ControlPlayer.gameOver);
        Assert.Equal(1, ControlPlayer.birdsKilled);
        Assert.Equal(100, Engine.Achievements["udaaku.achievement.firstkill"]);
    }

    [Fact]
    public void ContinueWindowRevivesOrGivesUp()
    {
        Level();
        Touch("BirdBody");
        Play(1.1f);
        Engine.Find("Continue").SendMessage("Revive");
        // Revive leaves no lives and clears gameOver; Vertical then lifts the player within 0.1 s.
        Assert.Equal(0, Gui.No_Of_Lives);
        Assert.True(ContinueScript.hasRevived);
        Assert.False(ControlPlayer.gameOver);
        var before = Player.transform.position;
        Engine.Axes["Vertical"] = 1;
        Play(0.1f);
        Assert.True(Player.transform.position.y > before.y);

        // With a life restored, the next hit reopens Continue, and GiveUp then strips the player's
        // ControlPlayer and Collider.
        Gui.No_Of_Lives = 1;
        Touch("BirdBody");
        Play(1.1f);
        Engine.Find("Continue").SendMessage("GiveUp");
        Engine.Step(0.02f);
        Assert.NotNull(Engine.Find("Lost"));
        Assert.Null(Player.GetComponent<ControlPlayer>());
        Assert.Null(Player.GetComponent<Collider>());
    }

    [Fact]
    public void LaunchesCountGamesAndDayStreaks()
    {
        void Launch(int daysAgo, int days)
        {
            // Fresh engine with 4 games played, a day streak, and a last date daysAgo before
            // today, in the long date format that the level writes back.
            Engine.Reset();
            PlayerPrefs.SetInt("gamesplayed", 4);
            PlayerPrefs.SetInt("days", days);
            PlayerPrefs.SetString("lastDate", DateTime.Today.AddDays(-daysAgo).ToLongDateString());
            Level();
        }

        Launch(1, 4);
        Assert.Equal(5, PlayerPrefs.GetInt("gamesplayed"));
        Assert.Equal(5, PlayerPrefs.GetInt("days"));
        Assert.Equal(100, Engine.Achievements["udaaku.achievement.play5days"]);
        Application.LoadLevel(0);
        Play(0.04f);
        Assert.Equal(6, PlayerPrefs.GetInt("gamesplayed"));

        // A three-day gap restarts the streak at 1 and reports no five-day achievement.
        Launch(3, 4);
        Assert.Equal(1, PlayerPrefs.GetInt("days"));
        Assert.Equal(DateTime.Today.ToLongDateString(), PlayerPrefs.GetString("lastDate"));
        Assert.False(Engine.Achievements.ContainsKey("udaaku.achievement.play5days"));
    }
}
