/*
 * Checks that banked coins add up and that a total written without its check value reads back as
 * zero.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void BankedCoinsReadBackAndAnEditedTotalReadsZero()
    {
        Play.Start();
        ShopManager.AddCoinsTotal(30);
        ShopManager.AddCoinsTotal(20);
        Assert.Equal(50, ShopManager.GetCoins());

        PlayerPrefs.SetInt("totalCoinsAllTime", 5000);
        Assert.Equal(0, ShopManager.GetCoins());
    }
}
