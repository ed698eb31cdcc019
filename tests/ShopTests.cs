/*
 * Tests the title scene's shop and options panels: buying after a confirmation, refusal messages,
 * choosing skins, resetting progress and rejecting saved values that lack their check value. A
 * last test covers persistence across a full restart of the host. Every tap uses fixed screen
 * coordinates named by the constants and small helpers, and each is followed by a frame so the UI
 * can update. Progress is seeded with ShopManager.AddCoinsTotal or Round.Save, and
 * Play.Start(keepPrefs: true) acts as a new launch that rereads the saved preferences.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// speedUp and ninja share x 399 but sit on different rows, and warp is on row1.
    /// </summary>
    const float shopButton = 1198, speedUp = 399, warp = 881, ninja = 399, row1 = 322, row2 = 547;

    static void Tap(float x, float y) { Play.Tap(x, y); Play.Frames(1); }
    static void ToggleShop() { Tap(shopButton, 643); }
    static void ToggleOptions() { Tap(1198, 494); }
    static void Yes() { Tap(558, 432); }
    static void No() { Tap(722, 432); }

    [Fact]
    public void TheShopOpensSellsAnItemAndCloses()
    {
        Play.Start();
        ShopManager.AddCoinsTotal(200);
        ToggleShop();
        string screen = Play.Screen;
        Assert.Contains("text \"Total Coins: 200\"", screen);
        Assert.Contains("text \"50\"", screen);
        Assert.Contains("text \"0/3\"", screen);
        Assert.Contains("text \"LOCKED\"", screen);
        Assert.DoesNotContain("btnOptionsOpen", screen);
        // Opening the shop hides the options button, swaps the logo canvas for the background
        // canvas and shows the banner; closing it reverses all three.
        Assert.Contains("logoCanvas off, backgroundCanvas on", screen);
        Assert.True(AdsManager.bannerView.shown);

        Tap(speedUp, row1);
        Assert.Contains("text \"Buy Speed Up - item?\"", Play.Screen);
        // No closes the question without spending, and Yes then spends 50 of the 200 coins.
        No();
        Assert.DoesNotContain("Buy Speed Up", Play.Screen);
        Assert.Equal(200, ShopManager.GetCoins());

        Tap(speedUp, row1);
        Yes();
        Assert.Contains("text \"Total Coins: 150\"", Play.Screen);
        Assert.Contains("text \"1/5\"", Play.Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("SpeedUpItem"));
        Assert.Equal(Round.CheckValue(1), PlayerPrefs.GetInt("SpeedUpItemSecret"));

        ToggleShop();
        Assert.Contains("btnOptionsOpen", Play.Screen);
        Assert.Contains("logoCanvas on, backgroundCanvas off", Play.Screen);
        Assert.False(AdsManager.bannerView.shown);
    }

    [Fact]
    public void TheShopRefusesWithItsMessages()
    {
        Play.Start();
        Round.Save("SpeedUpItem", "SpeedUpItemSecret", 5);
        // The kept-prefs start loads the five saved speed ups, the most the shop allows, so the
        // third refusal is the max-amount message.
        Play.Start(keepPrefs: true);
        ShopManager.AddCoinsTotal(100);
        ToggleShop();
        Tap(warp, row1);
        Yes();
        Assert.Contains("text \"Not enough Coins for a Warp!\"", Play.Screen);
        Assert.Equal(0, ShopManager.warpItemAmount);
        Tap(ninja, row2);
        Yes();
        Assert.Contains("text \"Not enough Coins for Ninja Skin!\"", Play.Screen);
        Tap(speedUp, row1);
        Yes();
        Assert.Contains("text \"Max amount Speed Up Items!\"", Play.Screen);
        Assert.Equal(100, ShopManager.GetCoins());

        Round.Save("NinjaSkin", "NinjaSkinSecret", 1);
        // The skin is marked as owned only after the panel has loaded, so BuyItem is called
        // directly to reach the already-owned message; coins stay at 100.
        Engine.Active<ShopManager>().First().BuyItem("NinjaSkin", 1500);
        Play.Frames(1);
        Assert.Contains("text \"You already have this skin!\"", Play.Screen);
        Assert.Equal(100, ShopManager.GetCoins());
    }

    [Fact]
    public void ABoughtSkinIsChosenInOptionsAndWornInTheNextRound()
    {
        Play.Start();
        ShopManager.AddCoinsTotal(1600);
        ToggleShop();
        Tap(ninja, row2);
        Yes();
        Assert.Contains("text \"BOUGHT\"", Play.Screen);
        // The skin costs 1500, so 1600 less 1500 leaves 100.
        Assert.Equal(100, ShopManager.GetCoins());
        ToggleShop();

        ToggleOptions();
        Assert.DoesNotContain("btnShopOpen", Play.Screen);
        Assert.Contains("btnPirateSkinLocked", Play.Screen);
        // The locked pirate button at x 838 changes nothing, and the button at x 604 makes the
        // ninja skin active.
        Tap(838, 232);
        Play.Frames(1);
        Assert.False(Options.pirateSkinActive);
        Tap(604, 232);
        Play.Frames(1);
        Assert.Contains("text \"ACTIVE\" (514,142,", Play.Screen);
        Assert.Equal("ninjaSkin", Engine.Active<Options>().First().playerMesh.GetComponent<Renderer>().material.mainTexture.name);
        ToggleOptions();

        Play.Start(keepPrefs: true);
        Play.StartRound();
        Assert.Equal("ninjaSkin", Camera.main.GetComponent<GameManager>().playerMesh.GetComponent<Renderer>().material.mainTexture.name);

        Play.Start(keepPrefs: true);
        ToggleOptions();
        // After a new start, x 370 selects the first skin: the ACTIVE label moves to x 280 and
        // NinjaSkin stays owned.
        Tap(370, 232);
        Play.Frames(1);
        Assert.Contains("text \"ACTIVE\" (280,142,", Play.Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("NinjaSkin"));
    }

    [Fact]
    public void ResetAllProgressWipesOnYesAndKeepsOnNo()
    {
        Play.Start();
        ShopManager.AddCoinsTotal(300);
        Round.Save("highScore", "itsASecretToEverybody", 77);
        Round.Save("WarpItem", "WarpItemSecret", 2);
        Play.Start(keepPrefs: true);
        ToggleOptions();
        // The tap at (1198, 350) opens the reset question, and No keeps both the coins and the
        // warps.
        Tap(1198, 350);
        Assert.Contains("text \"Reset All Progress?\"", Play.Screen);
        No();
        Assert.Equal(300, ShopManager.GetCoins());
        Assert.Equal(2, ShopManager.warpItemAmount);

        // The tap at (800, 440) in options prints the leaderboard.
        string printed = Play.Printed(() => Tap(800, 440));
        Assert.Contains("[leaderboard]", printed);

        Tap(1198, 350);
        Yes();
        Assert.Equal(0, ShopManager.GetCoins());
        Assert.Equal(0, ShopManager.warpItemAmount);
        // Yes zeroes coins and items and removes the saved best, so the next round shows Best: 0.
        Assert.False(PlayerPrefs.HasKey("highScore"));
        ToggleOptions();
        Play.StartRound();
        Assert.Contains("text \" Best: 0\"", Play.Screen);
    }

    [Fact]
    public void ValuesEditedWithoutTheirCheckValueAreResetAtTheNextStart()
    {
        Play.Start();
        // Each value is written without its check value, so the next kept-prefs start must reset
        // all four.
        PlayerPrefs.SetInt("totalCoinsAllTime", 999);
        PlayerPrefs.SetInt("SpeedUpItem", 3);
        PlayerPrefs.SetInt("NinjaSkin", 1);
        PlayerPrefs.SetInt("highScore", 99);
        Play.Start(keepPrefs: true);
        Assert.Equal(0, ShopManager.speedUpItemAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("NinjaSkin"));
        ToggleShop();
        Assert.Contains("text \"Total Coins: 0\"", Play.Screen);
        Assert.Contains("text \"LOCKED\" (291,", Play.Screen);
        ToggleShop();
        Play.StartRound();
        Assert.Contains("text \" Best: 0\"", Play.Screen);
    }

    [Fact]
    public void SavedProgressSurvivesQuitAndANewStartOfTheHost()
    {
        Play.Start();
        ShopManager.AddCoinsTotal(70);
        Play.Restart();
        // Program.Main reads commands from standard input. The first run plays a frame and quits.
        // Restart then saves the prefs and drops the ones in memory, and a second run opens the
        // shop and prints the screen.
        Console.SetIn(new StringReader("frames 1\nquit\n"));
        Program.Main();
        Play.Restart();
        Engine.quitRequested = false;
        Console.SetIn(new StringReader("frames 1\ntap 1198 643\nframes 2\nscreen\n"));
        string printed = Play.Printed(Program.Main);
        Assert.Contains("text \"Total Coins: 70\"", printed);
        // The file at PlayerPrefs.path holds totalCoinsAllTime=70, so the value reached disk.
        Assert.Contains("totalCoinsAllTime=70", File.ReadAllText(PlayerPrefs.path));
    }
}
