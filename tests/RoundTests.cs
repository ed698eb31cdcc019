/*
 * Tests the round itself: running, steering and jumping, the endless track, coins, falling rocks,
 * roadside houses and poles, and falling off. It also covers the saved best and banking the
 * round's coins when leaving the end screen. StartOnAnEmptyTrack empties the rock pool and
 * disables the coin spawner, so only objects a test places can touch the player. Time advances
 * through Play.Frames, and state is set up or read through the pools and GameManager's static
 * fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>A round with no rocks and no coins or pickups coming.</summary>
    static GameObject StartOnAnEmptyTrack()
    {
        Play.Start();
        Play.StartRound();
        LavaRocksSpawner.lavaRockPool.Clear();
        Engine.Active<CoinSpawner>().Single().enabled = false;
        return Round.Player;
    }

    [Fact]
    public void ARoundEndsOnItsEndScreenSavesTheBestAndRetryStartsTheNext()
    {
        Play.Start();
        Play.StartRound();
        Round.HitARock();
        // The end screen shows meters plus coins, and their sum is saved as the best with a
        // matching check value and reported to the leaderboard under local.
        int total = GameManager.gameScore + GameManager.coinsTotal;
        Assert.Contains("text \"" + GameManager.gameScore + " meters + " + GameManager.coinsTotal + " coins:\"", Play.Screen);
        Assert.Contains("text \"" + total + "\"", Play.Screen);
        Assert.Equal(total, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(Round.CheckValue(total), PlayerPrefs.GetInt("itsASecretToEverybody"));
        Assert.Equal(total, Social.scores[SocialLogin.leaderboardID]["local"]);
        Assert.True(AdsManager.interstitial.shown);

        int coins = GameManager.coinsTotal;
        Round.Retry();
        Assert.Equal(Scenes.game, Engine.loadedScene);
        // Retry banks the round's coins into the saved total.
        Assert.Equal(coins, ShopManager.GetCoins());
        Assert.Contains("text \" Best: " + total + "\"", Play.Screen);
        Assert.Contains("btnPause", Play.Screen);
    }

    [Fact]
    public void ThePlayerRunsSpeedsUpSteersWithinTheBoundsAndJumps()
    {
        GameObject player = StartOnAnEmptyTrack();
        PlayerControls controls = player.GetComponent<PlayerControls>();
        float z = player.transform.position.z;
        Play.Frames(50);
        // Fifty frames move the player about 20 along z, and after 270 frames the speed has
        // reached 20.45.
        Assert.InRange(player.transform.position.z - z, 19f, 21f);
        Play.Frames(220);
        Assert.Equal(20.45f, controls.moveSpeed, 3);

        Engine.tiltX = 1;
        Play.Frames(100);
        // Full tilt either way stops the player between 7.15 and 7.4 from the centre line.
        Assert.InRange(player.transform.position.x, 7.15f, 7.4f);
        Engine.tiltX = -1;
        Play.Frames(200);
        Assert.InRange(player.transform.position.x, -7.4f, -7.15f);
        Engine.tiltX = 0;

        float tapPeak = JumpPeak(1);
        Assert.True(tapPeak > 0.7f);
        Assert.Equal(0.5f, player.transform.position.y, 2);
        Assert.Equal(tapPeak, JumpPeak(30), 2); // a held touch jumps once
    }

    static float JumpPeak(int framesHeld)
    {
        float peak = 0;
        // 120 frames cover a whole jump from take-off to landing, and the tap is set again on each
        // frame the touch is held.
        for (int i = 0; i < 120; i++)
        {
            if (i < framesHeld) Engine.tap = new Vector2(640, 300);
            Engine.Frame();
            peak = Math.Max(peak, Round.Player.transform.position.y);
        }
        return peak;
    }

    [Fact]
    public void TheTrackNeverRunsOut()
    {
        GameObject player = StartOnAnEmptyTrack();
        Assert.Equal(5, EnvironmentSpawner.environmentObjectsTotalAmount);
        // Nine thousand frames on an empty track must carry the player past z 4000, with the next
        // spawn point still more than 100 ahead.
        Play.Frames(3 * 60 * 50);
        Assert.False(GameManager.showScore);
        Assert.True(player.transform.position.z > 4000);
        Assert.True(GameManager.newSpawnPos.z > player.transform.position.z + 100);
    }

    [Fact]
    public void ACoinRunThroughCountsOncePlaysItsSoundAndGoesBackToThePool()
    {
        GameObject player = StartOnAnEmptyTrack();
        Play.Frames(100);
        GameObject coin = CoinSpawner.coinPool.First(c => c.name == "Coin(Clone)");
        CoinSpawner.coinPool.Remove(coin);
        // The coin is placed at y 1, five units ahead in the player's lane, and 25 frames are
        // enough to reach it.
        coin.transform.position = new Vector3(player.transform.position.x, 1, player.transform.position.z + 5);
        coin.SetActive(true);
        string printed = Play.Printed(() => Play.Frames(25));
        Assert.Equal(1, GameManager.coinsTotal);
        Assert.False(coin.activeSelf);
        Assert.Contains(coin, CoinSpawner.coinPool);
        Assert.Contains("[sound] coinSfx", printed);
        Assert.Contains("iconCoin", Play.Screen);
    }

    [Fact]
    public void RocksFallAheadWithTheirShadowsAndFallenOnesGoBackToThePool()
    {
        Play.Start();
        Play.StartRound();
        GameObject player = Round.Player;
        while (!Engine.Active<LavaRockBehaviour>().Any()) Play.Frames(1);
        LavaRockBehaviour rock = Engine.Active<LavaRockBehaviour>().Single();
        // A new rock starts more than 72 ahead and above y 70; fifty frames later its shadow
        // shares its x and lies within half a unit of its z.
        Assert.True(rock.transform.position.z > player.transform.position.z + 72);
        Assert.True(rock.transform.position.y > 70);
        Play.Frames(50);
        Vector3 shadow = rock.lavaRockShadow.transform.position;
        Assert.Equal(rock.transform.position.x, shadow.x);
        Assert.InRange(shadow.z - rock.transform.position.z, -0.5f, 0.5f);

        while (Engine.Active<LavaRockBehaviour>().Count() < 2) Play.Frames(1);
        Rigidbody falling = Engine.Active<LavaRockBehaviour>().Single(r => r != rock).GetComponent<Rigidbody>();
        // Sinking the first rock to y -10 beside the player checks that the second rock's z
        // velocity keeps growing.
        rock.transform.position = new Vector3(player.transform.position.x, -10, player.transform.position.z);
        rock.GetComponent<Rigidbody>().velocity = Vector3.zero;
        float pushed = falling.velocity.z;
        Play.Frames(10);
        Assert.True(falling.velocity.z > pushed); // a sinking rock does not stop the push of the next

        // At y -36 the rock returns to the pool within five frames, and the OutOfBounds object
        // follows the player's z at y -40.
        rock.transform.position = new Vector3(player.transform.position.x, -36, player.transform.position.z);
        Play.Frames(5);
        Assert.False(rock.gameObject.activeSelf);
        Assert.Contains(rock.gameObject, LavaRocksSpawner.lavaRockPool);
        Transform outOfBounds = Engine.Active<OutOfBounds>().Single().transform;
        Assert.Equal(player.transform.position.z, outOfBounds.position.z, 1);
        Assert.Equal(-40f, outOfBounds.position.y);
    }

    [Fact]
    public void WalledStretchesGetHousesAndPolesOnAlternatingSides()
    {
        StartOnAnEmptyTrack();
        Play.Frames(40 * 50);
        // After 2000 frames all three pooled poles are in use, placed on both sides at x ±8.9, and
        // every house's parent stands at x ±50.5.
        Assert.Empty(PoleSpawner.polePool);
        float[] poles = Engine.Active<Transform>().Where(t => t.name == "Pole(Clone)").Select(t => t.position.x).ToArray();
        Assert.Equal(3, poles.Length);
        Assert.Contains(8.9f, poles);
        Assert.Contains(-8.9f, poles);
        var houses = Engine.Active<HouseCheck>().Select(h => h.transform.parent).ToList();
        Assert.NotEmpty(houses);
        Assert.All(houses, house => Assert.Equal(50.5f, Math.Abs(house.position.x)));
    }

    [Fact]
    public void FallingBelowTheTrackEndsTheRound()
    {
        GameObject player = StartOnAnEmptyTrack();
        Play.Frames(10);
        // Dropping the player to y -20 ends the round within 150 frames and sets both showScore
        // and stopMovement.
        player.transform.position = new Vector3(0, -20, player.transform.position.z);
        Play.Frames(150);
        Assert.True(GameManager.showScore);
        Assert.True(GameManager.stopMovement);
    }

    [Fact]
    public void TheBestOnlyRisesAndATamperedBestIsReset()
    {
        Play.Start();
        // A saved best of 100000 is kept after a round that scores lower.
        Round.Save("highScore", "itsASecretToEverybody", 100000);
        Play.StartRound();
        Round.HitARock();
        Assert.Equal(100000, PlayerPrefs.GetInt("highScore"));
        Round.Retry();
        Assert.Contains("text \" Best: 100000\"", Play.Screen);

        Play.Start();
        // A best written without its check value is reset to 0 when the round loads, and it is
        // saved again with a matching check value.
        PlayerPrefs.SetInt("highScore", 500);
        Play.StartRound();
        Assert.Contains("text \" Best: 0\"", Play.Screen);
        Assert.Equal(0, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(Round.CheckValue(0), PlayerPrefs.GetInt("itsASecretToEverybody"));
    }

    [Fact]
    public void RetryAndTitleBankTheRoundsCoinsOnce()
    {
        Play.Start();
        Play.StartRound();
        Round.HitARock();
        // coinsTotal is overwritten after the hit so the banked amount is known: 7 through Title,
        // then 3 more through Retry, giving 10 and clearing coinsTotal.
        GameManager.coinsTotal = 7;
        Play.Frames(10);
        Round.Title();
        Assert.Equal(Scenes.title, Engine.loadedScene);
        Assert.Equal(7, ShopManager.GetCoins());
        Assert.Contains("btnStart", Play.Screen);

        Play.StartRound();
        Round.HitARock();
        GameManager.coinsTotal = 3;
        Play.Frames(10);
        Round.Retry();
        Assert.Equal(10, ShopManager.GetCoins());
        Assert.Equal(0, GameManager.coinsTotal);
    }
}
