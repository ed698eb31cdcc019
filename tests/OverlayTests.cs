/*
 * Tests the pause overlay of a running round: it freezes movement and score, shows the banner,
 * lists reported leaderboard scores and asks before going home. It also tests the achievements
 * reported when a round ends. Pause taps the pause button at (1200, 650), and a second call
 * resumes. Other tests set up the Social fake directly, seeding scores or turning sign-in off, and
 * read results from Social.scores, Social.progress and the screen text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OverlayTests
{
    static void Pause() { Play.Tap(1200, 650); Play.Frames(1); }

    [Fact]
    public void PauseStopsTheRunAndShowsTheOverlayWithTheBanner()
    {
        Play.Start();
        Play.StartRound();
        Play.Frames(50);
        Pause();
        float z = Round.Player.transform.position.z;
        int score = GameManager.gameScore;
        Play.Frames(50);
        // Fifty paused frames leave both the player's z and the score unchanged.
        Assert.Equal(z, Round.Player.transform.position.z);
        Assert.Equal(score, GameManager.gameScore);
        Assert.True(AdsManager.bannerView.shown);
        Assert.Contains("popUpBackground16_9", Play.Screen);
        Assert.Contains("btnPlay", Play.Screen);

        Pause();
        Play.Frames(10);
        Assert.False(AdsManager.bannerView.shown);
        Assert.True(Round.Player.transform.position.z > z);
        Assert.DoesNotContain("popUpBackground16_9", Play.Screen);
    }

    [Fact]
    public void TheOverlayListsTheReportedScoresScrollsAndOpensTheBoard()
    {
        Play.Start();
        Play.StartRound();
        // Ending at 42 reports that score, and after Retry the new round's overlay lists it.
        Round.EndAt(42);
        Round.Retry();
        Pause();
        string row = "text \"" + Social.localUser.userName + " 42\" (395,185,";
        Assert.True(SocialLogin.loadScoresDone);
        Assert.Contains(row, Play.Screen);
        // A swipe of 30 moves the score row up from y 185 to y 155.
        Engine.swipeY = 30;
        Play.Frames(1);
        Assert.Contains("text \"" + Social.localUser.userName + " 42\" (395,155,", Play.Screen);

        string printed = Play.Printed(() => Play.Tap(640, 700));
        Assert.Contains("[leaderboard]", printed);
        Assert.Contains(Social.localUser.userName + " 42", printed);
    }

    [Fact]
    public void WithNobodySignedInTheOverlayShowsNoScores()
    {
        Play.Start();
        // This is set after Play.Start, which turns sign-in back on, and before the round loads,
        // so nobody gets authenticated.
        Social.signInAvailable = false;
        Play.StartRound();
        Pause();
        Assert.False(Social.localUser.authenticated);
        Assert.Contains("text \"No Scores\"", Play.Screen);
        Assert.Contains("leaderboardBtnTexture", Play.Screen);
        Round.EndAt(300);
        // With nobody signed in, ending a round reports neither a score nor any achievement
        // progress.
        Assert.Empty(Social.scores);
        Assert.Empty(Social.progress);
    }

    [Fact]
    public void HomeAsksFirstNoClosesTheQuestionAndYesGoesToTheTitle()
    {
        Play.Start();
        Play.StartRound();
        Pause();
        Play.Tap(60, 650);
        Assert.Contains("text \"Go back to Title Screen?\"", Play.Screen);
        // In the confirm box, (720, 430) is No and (550, 430) is Yes.
        Play.Tap(720, 430);
        Play.Frames(1);
        Assert.DoesNotContain("Go back to Title Screen?", Play.Screen);
        Play.Tap(60, 650);
        Play.Tap(550, 430);
        Play.Frames(1);
        Assert.Equal(Scenes.title, Engine.loadedScene);
        // Going home also clears isPaused and restores timeScale to 1.
        Assert.False(GameManager.isPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("btnStart", Play.Screen);
    }

    [Fact]
    public void FriendMarkersStandAtTheScoresToBeatAndTheLowestIsChased()
    {
        Play.Start();
        Round.Save("highScore", "itsASecretToEverybody", 30);
        // Saves an offline best of 30 and a leaderboard score of 60 for local; the markers stand
        // ten units per point, at z 300 and z 600.
        Social.scores[SocialLogin.leaderboardID] = new System.Collections.Generic.Dictionary<string, long> { { "local", 60 } };
        Play.StartRound();
        float[] markers = Engine.Active<FriendMarkerHeight>().Select(m => m.transform.position.z).OrderBy(z => z).ToArray();
        Assert.Equal(new[] { 300f, 600f }, markers);
        Assert.Contains("text \"Your Offline Score\"", Play.Screen);
        Assert.Contains("text \"30m left\"", Play.Screen);
        Play.Frames(50);
        Assert.Contains("text \"" + (30 - GameManager.gameScore) + "m left\"", Play.Screen);

        LavaRocksSpawner.lavaRockPool.Clear();
        while (GameManager.gameScore < 31) Play.Frames(1);
        Play.Frames(1);
        Assert.Contains("text \"" + Social.localUser.userName + "\"", Play.Screen);
        Assert.Contains("text \"" + (60 - GameManager.gameScore) + "m left\"", Play.Screen);
    }

    [Theory]
    [InlineData(249, new string[0])]
    [InlineData(250, new[] { "250" })]
    [InlineData(2499, new[] { "1500", "1000", "500", "250" })]
    [InlineData(2500, new[] { "2500", "1500", "1000", "500", "250" })]
    public void TheEndReportsEveryAchievementTierTheTotalReached(int total, string[] tiers)
    {
        Play.Start();
        Play.StartRound();
        Round.EndAt(total);
        Assert.Equal(total, GameManager.totalScore);
        Assert.Equal(tiers.Select(t => "ACHIEVEMENT_ID_" + t).OrderBy(t => t), Social.progress.Keys.OrderBy(t => t));
    }
}
