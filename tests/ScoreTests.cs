/*
 * Each test builds the example level, sets ScoreKeeper or GeneratePatterns state or PlayerPrefs
 * directly, advances frames, and reads results from static fields, PlayerPrefs, Engine.OpenedUrls,
 * or private fields by reflection. Values the level reads at start, such as the billing balance or
 * the sign-in flag, are set before Level.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The score keeper, the pattern spawner, the lost screen and the kept sound on the example's level.
/// </summary>
public class ScoreTests : LevelTest
{
    static ScoreKeeper Keeper => ScoreKeeper.msSingleton;

    [Fact]
    public void DistanceCountsUpToTheTargetAndRaisesTheLevel()
    {
        Level();
        Assert.Equal(20, ScoreKeeper.targetDistance);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        // 1.6 s of play covers 1 m, which also becomes the best distance.
        Play(1.6f);
        Assert.Equal(1, ScoreKeeper.distanceCovered);
        Assert.Equal(1, PlayerPrefs.GetInt("highestDistanceCovered"));

        // Reaching the 20 m target raises the level and the target in one step; the Score text
        // shows the change a step later.
        ScoreKeeper.distanceCovered = 20;
        Engine.Step(0.02f);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(70, ScoreKeeper.targetDistance);
        Assert.Equal(20, PlayerPrefs.GetInt("highestDistanceCovered"));
        Engine.Step(0.02f);
        Assert.Equal("20 of 70m (Best: 20)", Engine.Find("Score").GetComponent<TextMesh>().text);
        var levelUp = Engine.Find("LevelUp");
        Assert.Equal(1f, levelUp.GetComponent<PackedSprite>().color.a);
        Play(6);
        Assert.False(levelUp.activeSelf);

        ScoreKeeper.distanceCovered = 33;
        Keeper.SendMessage("OnApplicationPause", true);
        Assert.Equal(33, PlayerPrefs.GetInt("distanceCovered"));
    }

    [Fact]
    public void PatternSpeedRisesWithinBoundsAndIsRestoredAtGameOver()
    {
        Level();
        // With the cap at 10.2, the rise on reaching 5 m leaves smoothTime at exactly that cap.
        Keeper.maxSpeedForPattern = 10.2f;
        ScoreKeeper.distanceCovered = 4;
        Play(1.5f);
        Assert.Equal(5, ScoreKeeper.distanceCovered);
        Assert.Equal(10.2f, PatternGroup.smoothTime);

        // Game over puts smoothTime back to 10 and the background speed to 10.75, whatever they
        // were.
        PatternGroup.smoothTime = 4;
        Touch("BirdBody");
        Assert.Equal(10f, PatternGroup.smoothTime);
        Assert.Equal(10.75f, BGMovement.bgMoveSpeed);
    }

    [Fact]
    public void DistanceCountsAgainOncePerWaitAfterAContinue()
    {
        Level();
        Touch("BirdBody");
        // ResetEvent restarts distance counting after the continue; 3.1 s then adds 2 m.
        Player.SendMessage("ResetEvent");
        Play(3.1f);
        Assert.Equal(2, ScoreKeeper.distanceCovered);
    }

    [Fact]
    public void CoinsComeFromTheBillingBalanceAndSharingAddsAHundred()
    {
        Unibiller.balances["TotalCoins"] = 250;
        Level();
        Keeper.SendMessage("ScoreShared");
        Assert.Equal(350, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void KillRecordIsSeededFromTheLeaderboardWhenSignedIn()
    {
        Level();
        Assert.False(PlayerPrefs.HasKey("BirdsKilled"));

        // Signed in, the leaderboard seeds BirdsKilled; the Social stub returns no scores, so the
        // best stays 0.
        Engine.Reset();
        InitializeScript.isUserAuthenticated = true;
        Level();
        Assert.True(PlayerPrefs.HasKey("BirdsKilled"));
        Assert.Equal(0, ScoreKeeper.highestScoreForBirdsKilled);
    }

    [Fact]
    public void PatternsSpawnEasyModerateDifficultThenFromAll()
    {
        Level();
        // Removing the collider keeps the player from hitting patterns during the many steps
        // below.
        Object.Destroy(Player.GetComponent<Collider>());
        var spawner = Engine.Find("Spawner").GetComponent<GeneratePatterns>();
        // lastPattern is private, so it is read by reflection after each step.
        var field = typeof(GeneratePatterns).GetField("lastPattern", BindingFlags.Instance | BindingFlags.NonPublic);
        GameObject Last() => (GameObject)field.GetValue(spawner);
        var spawned = new List<GameObject> { Last() };
        float gap = 0;
        while (spawned.Count < 5)
        {
            // gap ends as the fourth pattern's lead over the spawner in the step before the fifth
            // pattern spawned.
            gap = Last().transform.position.x - spawner.transform.position.x;
            Engine.Step(0.02f);
            if (Last() != spawned[spawned.Count - 1]) spawned.Add(Last());
        }
        Assert.InRange(gap, 4.8f, 5f);
        Assert.Equal(new[] { "EasyA", "EasyB", "ModerateA", "DifficultA", "EasyA" }, spawned.ConvertAll(p => p.name));

        // After game over, no new pattern spawns in 3 s.
        ControlPlayer.gameOver = true;
        Play(3f);
        Assert.Same(spawned[4], Last());
    }

    [Fact]
    public void LostScreenRemovesSixButtonsAndOpensLinks()
    {
        // With YouTube and LikeUs already set to 1, those two buttons are disabled.
        PlayerPrefs.SetInt("YouTube", 1);
        PlayerPrefs.SetInt("LikeUs", 1);
        Level();
        var lost = Player.GetComponent<ControlPlayer>().LostPrefab;
        lost.SetActive(true);
        Engine.Step(0.02f);
        var social = lost.GetComponent<SocialNetwork>();
        foreach (var gone in new[] { social.checkMoreOffers, social.rateMeButton, social.youtubeButton, social.fbButton, social.freeCoinButton, social.likeButton })
            Assert.False(gone);
        foreach (var kept in new[] { social.twitterButton, social.rateMeButton_iOS, social.fbButtonIOS, social.youtubeButton_iOS, social.getInTouchButton })
            Assert.True(kept);
        Assert.False(social.youtubeButton.controlIsEnabled);
        Assert.False(social.likeButton.controlIsEnabled);
        Assert.True(social.fbButton.controlIsEnabled);

        lost.SendMessage("ShareTwitter");
        lost.SendMessage("ShareYoutube");
        // Before reachability is set to LAN only Twitter opens; afterwards YouTube and Like add
        // one URL each.
        Assert.Equal(new[] { "https://twitter.com/examplestudio" }, Engine.OpenedUrls);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        lost.SendMessage("ShareYoutube");
        lost.SendMessage("LikePage");
        Assert.Equal(3, Engine.OpenedUrls.Count);
    }

    [Fact]
    public void SoundOutlivesALevelLoad()
    {
        Level();
        var sound = Engine.Find("Sound");
        var player = Player;
        // The old Sound outlives the reload while the old player does not, and the new level adds
        // a second Sound.
        Application.LoadLevel(0);
        Engine.Step(0.02f);
        Assert.True(sound);
        Assert.False(player);
        Assert.Equal(2, Engine.FindAll("Sound").Count);
    }
}
