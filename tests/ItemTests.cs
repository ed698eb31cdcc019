/*
 * Tests the three stock items (speed up, clean screen and warp), both from the HUD buttons and as
 * pickups on the track. StartWithItems saves each count with its check value through Round.Save
 * before the round loads. It can empty the rock pool, disables the coin spawner and lets ten
 * frames pass. RunThrough moves a pooled pickup into the player's path so that one frame carries
 * the player through it. The asserts read the player's speed and height, the saved counts and
 * their check values, HUD texture names and the pickup pool.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// These are the x positions of the three HUD item buttons, and UseButton taps each of them at
    /// y 660.
    /// </summary>
    const float speedButton = 468, cleanButton = 640, warpButton = 812;

    static PlayerControls StartWithItems(int speedUps, int cleanScreens, int warps, bool rocks = false)
    {
        Play.Start();
        Round.Save("SpeedUpItem", "SpeedUpItemSecret", speedUps);
        Round.Save("CleanScreenItem", "CleanScreenItemSecret", cleanScreens);
        Round.Save("WarpItem", "WarpItemSecret", warps);
        Play.StartRound();
        // With the pool emptied, no pooled rock can drop and end the round during the item checks.
        if (!rocks) LavaRocksSpawner.lavaRockPool.Clear();
        Engine.Active<CoinSpawner>().Single().enabled = false;
        Play.Frames(10);
        return Round.Player.GetComponent<PlayerControls>();
    }

    static void UseButton(float x) { Play.Tap(x, 660); Play.Frames(1); }

    /// <summary>Puts the pooled pickup of that kind where the player runs in the next step.</summary>
    static GameObject RunThrough(Items.ItemsEnum kind)
    {
        GameObject item = CoinSpawner.coinPool.First(c => c.name == "Item_" + kind + "(Clone)");
        CoinSpawner.coinPool.Remove(item);
        Vector3 player = Round.Player.transform.position;
        // The pickup is moved forward by moveSpeed times frameTime, the distance covered in one
        // frame, and raised 0.5 above the player, so the next frame's step reaches it.
        item.transform.position = new Vector3(player.x, player.y + 0.5f, player.z + Round.Player.GetComponent<PlayerControls>().moveSpeed * Engine.frameTime);
        item.SetActive(true);
        Play.Frames(1);
        return item;
    }

    [Fact]
    public void HudButtonsUseOneItemEachAndSaveTheNewCount()
    {
        PlayerControls player = StartWithItems(2, 1, 0);
        Assert.Contains("speedBtnTexture", Play.Screen);
        // The speed button's count label sits at x 414, and its text follows the saved count.
        Assert.Contains("text \"2\" (414,602,", Play.Screen);
        float speed = player.moveSpeed;
        string printed = Play.Printed(() => UseButton(speedButton));
        Assert.Contains("[sound] itemGetSfx", printed);
        Assert.Equal(speed + 5, player.moveSpeed);
        Assert.Contains("text \"1\" (414,602,", Play.Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("SpeedUpItem"));
        // The check value comes from ShopManager.ItsASecretToEverybody, the same function
        // Round.CheckValue calls.
        Assert.Equal(Round.CheckValue(1), PlayerPrefs.GetInt("SpeedUpItemSecret"));

        ParticleSystem sakura = Camera.main.GetComponent<GameManager>().SakuraParticleOnScreen;
        Assert.True(sakura.particleCount > 0);
        UseButton(cleanButton);
        Assert.True(sakura.particleCount < 1);
        // When the clean-screen count reaches zero, its button switches to the No texture.
        Assert.Contains("cleanNoBtnTexture", Play.Screen);
        Assert.Contains("text \"0\" (586,602,", Play.Screen);
        Assert.Equal(Round.CheckValue(0), PlayerPrefs.GetInt("CleanScreenItemSecret"));

        Assert.Contains("warpNoBtnTexture", Play.Screen);
        // With zero warps saved, the tap does nothing and isWarping stays false.
        UseButton(warpButton);
        Assert.False(PlayerControls.isWarping);

        // A kept-prefs start rereads the saved values, which shows that the decremented count was
        // written to prefs and not only held in memory.
        Play.Start(keepPrefs: true);
        Assert.Equal(1, ShopManager.speedUpItemAmount);
    }

    [Fact]
    public void WarpFliesHighIgnoresRocksThenLandsAtTheSpeedBeforeIt()
    {
        PlayerControls player = StartWithItems(1, 0, 1, rocks: true);
        float speed = player.moveSpeed;
        UseButton(warpButton);
        Assert.True(PlayerControls.isWarping);
        Assert.Equal(0, ShopManager.warpItemAmount);
        Assert.Equal(Round.CheckValue(0), PlayerPrefs.GetInt("WarpItemSecret"));
        // Twenty frames into the warp, the player is lifted to about y 7 and moving faster than
        // 100 along z.
        Play.Frames(20);
        Assert.InRange(player.transform.position.y, 6.5f, 7.5f);
        Assert.True(player.GetComponent<Rigidbody>().velocity.z > 100);

        // The speed button is refused during a warp: the count stays at 1 and the button shows its
        // No texture.
        UseButton(speedButton);
        Assert.Equal(1, ShopManager.speedUpItemAmount);
        Assert.Contains("speedNoBtnTexture", Play.Screen);

        Assert.Empty(Engine.Active<LavaRockBehaviour>());
        Play.Frames(200);
        Assert.Empty(Engine.Active<LavaRockBehaviour>());
        Assert.False(GameManager.showScore);

        while (PlayerControls.isWarping) Play.Frames(1);
        Assert.Equal(speed, player.moveSpeed);
        Play.Frames(100);
        Assert.Equal(0.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void ARockHitDuringAWarpDoesNotEndTheRound()
    {
        PlayerControls player = StartWithItems(0, 0, 0);
        Camera.main.GetComponent<ItemsFunctions>().playerWarp();
        Play.Frames(5);
        GameObject rock = Engine.Active<LavaRocksSpawner>().Single().lavaRock;
        // A rock cloned at the player's own position is a sure hit, yet showScore stays false
        // while warping.
        Object.Instantiate(rock, player.transform.position, Quaternion.identity);
        Play.Frames(2);
        Assert.False(GameManager.showScore);
    }

    [Fact]
    public void PickupsOnTheTrackTakeEffectAndGoBackToThePool()
    {
        PlayerControls player = StartWithItems(0, 0, 0);
        GameObject coins = RunThrough(Items.ItemsEnum.ExtraCoins);
        // From a start of zero coins, one ExtraCoins pickup leaves coinsTotal at 21.
        Assert.Equal(21, GameManager.coinsTotal);
        Assert.False(coins.activeSelf);
        Assert.Contains(coins, CoinSpawner.coinPool);

        float speed = player.moveSpeed;
        Assert.Contains(RunThrough(Items.ItemsEnum.SpeedUp), CoinSpawner.coinPool);
        Assert.Equal(speed + 5, player.moveSpeed);

        Assert.Contains(RunThrough(Items.ItemsEnum.CleanScreen), CoinSpawner.coinPool);
        Assert.Equal(1, ShopManager.cleanScreenItemAmount);
        Assert.Equal(Round.CheckValue(1), PlayerPrefs.GetInt("CleanScreenItemSecret"));

        Assert.Contains(RunThrough(Items.ItemsEnum.PlayerWarp), CoinSpawner.coinPool);
        Assert.True(PlayerControls.isWarping);
    }

    [Fact]
    public void CleanScreenPickupsStopAtTheCapAndNoPickupWorksWhileWarping()
    {
        // Starting at five clean screens, a pickup leaves the count at 5 and its check value still
        // matching, so 5 is the cap.
        StartWithItems(0, 5, 0);
        Assert.Contains(RunThrough(Items.ItemsEnum.CleanScreen), CoinSpawner.coinPool);
        Assert.Equal(5, ShopManager.cleanScreenItemAmount);
        Assert.Equal(Round.CheckValue(5), PlayerPrefs.GetInt("CleanScreenItemSecret"));

        Camera.main.GetComponent<ItemsFunctions>().playerWarp();
        Play.Frames(2);
        int coins = GameManager.coinsTotal;
        GameObject extraCoins = RunThrough(Items.ItemsEnum.ExtraCoins);
        // While warping, the ExtraCoins pickup stays active and adds less than 20 coins.
        Assert.True(extraCoins.activeSelf);
        Assert.True(GameManager.coinsTotal < coins + 20);
    }
}
