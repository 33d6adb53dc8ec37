using UnityEngine;
using Xunit;

public class RulesTests : Play
{
    [Fact]
    public void CoinsAndRoleAreKept()
    {
        Constant.COIN = 1200;
        Constant.SetCoin();
        Constant.ROLE_INDEX = 4;
        Constant.SaveRole();
        Constant.ROLE_INDEX = 0;
        Constant.COIN = 0;

        Constant.Init();

        Assert.Equal(1200, Constant.COIN);
        Assert.Equal(4, Constant.ROLE_INDEX);
    }

    [Fact]
    public void CheckHiScoreKeepsOnlyABetterScore()
    {
        Constant.SCORE = 150;
        Constant.CheckHiScore();
        Constant.SCORE = 90;
        Constant.CheckHiScore();

        Assert.Equal(150, Constant.GetHiScore());
    }

    [Fact]
    public void GiftOpensOnFirstLaunchAndGetGiftRestartsTheWait()
    {
        Constant.IS_GIFT_AVAILABLE = false;
        Assert.True(Constant.CheckIsGiftAvailable());

        int coins = Constant.COIN;
        int gift = Constant.GetGift();

        Assert.InRange(gift, 300, 499);
        Assert.Equal(coins + gift, Constant.GetCoin());
        Assert.False(Constant.CheckIsGiftAvailable());
        Assert.InRange(Constant.GIFT_TIME_SEC_REMAIN, 58, 60);
    }

    [Fact]
    public void RolesComeFromPlayerInfo()
    {
        DataManager.InitData();

        Assert.Equal(10, DataManager.GetRoleListLength());
        Assert.Equal("小兔", DataManager.GetRoleName(2));

        Assert.False(DataManager.GetIsOwnRole(4));
        Saver.SetRoleUnlock(4, 1);
        Assert.True(DataManager.GetIsOwnRole(4));
    }

    [Fact]
    public void TimeCycleWritesHoursMinutesSeconds()
    {
        Assert.Equal("01:02:05", Saver.TimeCycle(3725));
        Assert.Equal("23:59:59", Saver.TimeCycle(86399));
    }
}
