/*
 * Checks three behaviours that depend on Application.platform: the expansion-file check, the back
 * key, and how each scene makes, shows and destroys its banner and interstitial ads. Each test
 * starts a fresh game with Play.Start, which sets a non-Android platform, and switches to Android
 * partway through. Results are read from the screen text, from console output captured by
 * Play.Printed, and from static fields such as GooglePlayDownloader.fetchRequests and AdsManager's
 * ads.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    [Fact]
    public void TheExpansionFileCheckAsksForADownloadOnlyOnAndroidWithStorageAndNoFiles()
    {
        // The folder name carries a new Guid on each run, so files left by another run cannot
        // already sit in this storage.
        string storage = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid());
        try
        {
            // With EXTERNAL_STORAGE unset and the default platform, the check refuses at the
            // platform test before it looks at storage.
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", null);
            Play.Start();
            Assert.Contains("label \"Use GooglePlayDownloader only on Android device!\"", Play.Screen);

            Application.platform = RuntimePlatform.Android;
            Play.Frames(1);
            Assert.Contains("label \"External storage is not available!\"", Play.Screen);

            Directory.CreateDirectory(storage);
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
            // The counter is reset here so the next assert counts only the requests made in this
            // one frame.
            GooglePlayDownloader.fetchRequests = 0;
            string printed = Play.Printed(() => Play.Frames(1));
            Assert.Equal(1, GooglePlayDownloader.fetchRequests);
            Assert.Contains("[obb] download of the expansion files requested", printed);
            Assert.DoesNotContain("label", Play.Screen);

            // Once a file exists under Android/obb, the next frame must not request another
            // download.
            Directory.CreateDirectory(Path.Combine(storage, "Android", "obb"));
            File.WriteAllText(Path.Combine(storage, "Android", "obb", "patch.2.game.obb"), "");
            GooglePlayDownloader.fetchRequests = 0;
            Play.Frames(1);
            Assert.Equal(0, GooglePlayDownloader.fetchRequests);
        }
        finally
        {
            // This runs in finally so that a failed assert does not leave the variable set for
            // later tests.
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", null);
            if (Directory.Exists(storage)) Directory.Delete(storage, true);
        }
    }

    [Fact]
    public void TheBackKeyQuitsOnAndroidOnly()
    {
        Play.Start();
        Play.StartRound();
        // Play.Start sets a non-Android platform, so this held Escape must leave quitRequested
        // false.
        Engine.keysHeld.Add(KeyCode.Escape);
        Play.Frames(1);
        Assert.False(Engine.quitRequested);

        Application.platform = RuntimePlatform.Android;
        Engine.keysHeld.Add(KeyCode.Escape);
        Play.Frames(1);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void EachSceneMakesItsAdsTheMenusShowTheBannerAndTheEndScreenTheInterstitialOnce()
    {
        Play.Start();
        // The title banner is kept so the test can later prove that the game scene makes a new
        // banner instead of reusing this one.
        BannerView titleBanner = AdsManager.bannerView;
        Assert.False(titleBanner.shown);
        // The tap at (1198, 494) toggles the banner: the first tap shows it and plays buttonSfx,
        // and the second tap hides it.
        string printed = Play.Printed(() => { Play.Tap(1198, 494); Play.Frames(1); });
        Assert.Contains("[sound] buttonSfx", printed);
        Assert.True(titleBanner.shown);
        Play.Tap(1198, 494);
        Assert.False(titleBanner.shown);

        Play.StartRound();
        Assert.NotSame(titleBanner, AdsManager.bannerView);
        Assert.False(AdsManager.bannerView.shown);
        Round.HitARock();
        Assert.True(AdsManager.interstitial.shown);
        Assert.True(AdsManager.interstitialLoaded);
        InterstitialAd first = AdsManager.interstitial;
        printed = Play.Printed(Round.Retry);
        Assert.Contains("[ads] banner destroyed", printed);
        Assert.Contains("[ads] interstitial destroyed", printed);
        Assert.NotSame(first, AdsManager.interstitial);
        Assert.False(AdsManager.interstitial.shown);
        Assert.False(AdsManager.interstitialLoaded);

        // Splitting on the prefix gives two parts when it occurs once, so over these twenty frames
        // the interstitial logs exactly one line, the shown one.
        printed = Play.Printed(() => { Round.HitARock(); Play.Frames(20); });
        Assert.Equal(2, printed.Split(new[] { "[ads] interstitial" }, StringSplitOptions.None).Length);
        Assert.Contains("[ads] interstitial shown", printed);
    }
}
