/*
 * Checks that starting a round loads the game scene and that, after 120 frames, a positive score
 * appears on screen.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartButtonLoadsTheRoundAndTheScoreRises()
    {
        Play.Start();
        Assert.Contains("btnStart", Play.Screen);
        Play.StartRound();
        Assert.Equal(Scenes.game, Engine.loadedScene);
        Play.Frames(120);
        Assert.True(GameManager.gameScore > 0);
        // The best score must still read 0, so no earlier best may be recorded before this round.
        Assert.Contains("text \" Best: 0\"", Play.Screen);
        Assert.Contains("text \" " + GameManager.gameScore + "\"", Play.Screen);
    }
}
