using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhoneTests : Play
{
    static string LastTip() => Engine.Objects.Last(o => o.name == "txt_tipsInfo" && o.activeInHierarchy).GetComponent<Text>().text;

    [Fact]
    public void ReliveByVideoOnceARun()
    {
        EndRun();
        More("click btn_relive");
        Assert.Null(Find("RestartScript"));
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.False(Player.GetComponent<SphereCollider>().enabled);
        More("wait 2.1");
        Assert.True(Player.GetComponent<SphereCollider>().enabled);

        UntilEnd();
        Assert.NotNull(Find("RestartScript"));
        Assert.Null(Find("btn_relive"));
        Assert.Contains("phone: ShowInterstitial(end)", output.ToString());
    }

    [Fact]
    public void FreeVideoGivesTheRunsGoldOnceMore()
    {
        EndRun(150);
        int gold = int.Parse(Text("txt_gold"));
        Assert.True(gold > 0);
        int coins = Saver.GetCoin();

        More("click btn_free", "wait 3");

        Assert.Equal(coins + gold, Saver.GetCoin());
        Assert.Equal((coins + gold).ToString(), Text("txt_totalCoin"));
        Assert.Null(Find("btn_free"));

        More("click btn_shop", "wait 1", "click btn_shopBack", "wait 1");
        Assert.NotNull(Find("RestartScript"));
        Assert.Null(Find("btn_free"));
    }

    [Fact]
    public void CoinsSpentWhileARewardCountsUpAreKept()
    {
        PlayerPrefs.SetInt("TotalGoldNum", 6000);
        EndRun();
        int coins = Saver.GetCoin();

        More("click btn_comment", "wait 0.5", "click btn_commentOk", "drag 0.111", "click btn_unlock", "wait 3");

        Assert.Equal(coins + 500 - 5000, Saver.GetCoin());
        Assert.Equal(Saver.GetCoin().ToString(), Text("txt_totalCoin"));
    }

    [Fact]
    public void UnpaidBuyShowsTheTips()
    {
        EndRun();
        int coins = Saver.GetCoin();
        More("click btn_shop", "wait 1");
        Assert.Equal("计费暂时不可用", Text("txt_AdTip"));
        Assert.Equal("首冲双倍", Text("txt_firstTips"));

        More("click btn_buy1", "wait 0.5");
        Assert.Equal("支付失败，未完成购买", LastTip());
        Assert.Equal(coins, Saver.GetCoin());

        More("click btn_shopBack", "wait 1");
        Assert.Null(Find("UIShop"));
        Assert.NotNull(Find("RestartScript"));
    }

    [Fact]
    public void PaidPackOneIsDoubledOnlyTheFirstTime()
    {
        PhoneSide.paid = true;
        EndRun();
        int coins = Saver.GetCoin();
        More("click btn_shop", "wait 1", "click btn_buy1", "wait 3");
        Assert.Equal(coins + 6000, Saver.GetCoin());
        Assert.Null(Find("firstTips"));

        More("click btn_buy1", "wait 3");
        Assert.Equal(coins + 9000, Saver.GetCoin());
        Assert.Equal((coins + 9000).ToString(), Text("txt_shopCoin"));
    }

    [Fact]
    public void SignInOpensAfterTheFirstGameAndDoublesByVideoOnceADay()
    {
        EndRun();
        Assert.NotNull(Find("UISign"));
        Assert.Equal("当前可以领取", Text("txt_timer"));
        int coins = Saver.GetCoin();

        More("click btn_get", "wait 0.5", "click btn_double", "wait 3");

        Assert.Equal(coins + 200, Saver.GetCoin());
        Assert.Equal(1, Saver.GetSignIn());
        Assert.False(Find("btn_get").GetComponent<Button>().enabled);
        Assert.Matches(@"^下一次领取：\d\d:\d\d:\d\d$", Text("txt_timer"));
    }

    [Fact]
    public void SignInDaysPayTheirCoins()
    {
        EndRun();
        var sign = Find("UISign").GetComponent<UISign>();
        var paid = new int[7];
        for (int day = 0; day < 7; day++)
        {
            int coins = Saver.GetCoin();
            sign.GetSignOk(1);
            paid[day] = Saver.GetCoin() - coins;
        }
        Assert.Equal(new[] { 100, 100, 300, 200, 200, 200, 500 }, paid);
    }

    [Fact]
    public void ALockedRoleIsTriedByVideoForARun()
    {
        EndRun();
        More("drag 0.11", "click btn_useTry", "wait 1.5");

        Assert.Equal(GameControlState.PLAYING, State);
        Assert.True(Saver.GetIsTryUseing());
        Assert.True(Saver.GetIsTryUseOn(1));
        Assert.True(Player.Find("fx").Find("box_2").gameObject.activeSelf);
        Assert.Equal(0, Saver.GetRoleUnlock(1));
    }

    [Fact]
    public void RedeemCodesAreCheckedAndGoodOnce()
    {
        EndRun();
        int coins = Saver.GetCoin();
        More("click btn_setting", "wait 0.5", "click btn_redeem", "wait 0.5", "click btn_redeemOk");
        Assert.Equal("输入不能为空", LastTip());

        More("type input NEWBIE3000", "click btn_redeemOk", "wait 3");
        Assert.Equal(coins + 3000, Saver.GetCoin());
        More("click btn_redeemOk", "wait 0.1");
        Assert.Equal("请不要重复输入", LastTip());

        More("type input NOSUCHCODE", "click btn_redeemOk", "wait 0.1");
        Assert.Equal("兑换码无效或已被使用", LastTip());
        More("type input NEWBIE3000", "click btn_redeemOk", "wait 0.1");
        Assert.Equal("兑换码无效或已被使用", LastTip());
        Assert.Equal(coins + 3000, Saver.GetCoin());
    }

    [Fact]
    public void AboutUsShowsVersionAndChannel()
    {
        EndRun();
        More("click btn_setting", "wait 0.5", "click btn_aboutUs", "wait 0.5");
        Assert.Equal("版本号：1.0(official)", Text("txt_versionName"));
        More("click btn_qq");
        Assert.Contains("phone: SkipQQChat()", output.ToString());
    }

    [Fact]
    public void FiveStarsGoToTheMarketForTheReward()
    {
        EndRun();
        int coins = Saver.GetCoin();
        More("click btn_comment", "wait 0.5", "click btn_commentOk", "wait 0.5");

        Assert.Equal("好评成功获得奖励", LastTip());
        Assert.Equal(coins + 500, Saver.GetCoin());
        Assert.Null(Find("btn_comment"));
        Assert.True(Saver.GetIsComment());
    }

    [Fact]
    public void FewerStarsThankAndTheCommentButtonGoes()
    {
        EndRun();
        int coins = Saver.GetCoin();
        More("click btn_comment", "wait 0.5", "click star3", "click btn_commentOk", "wait 0.1");
        Assert.Equal("感谢您的反馈，我们会更加努力做得更好", LastTip());
        Assert.Equal(coins, Saver.GetCoin());

        More("click btn_restart", "wait 1");
        UntilEnd();
        Assert.NotNull(Find("RestartScript"));
        Assert.Null(Find("btn_comment"));
    }

    [Fact]
    public void TipsRiseAndGoAndCoinsFlyAndCountUp()
    {
        EndRun();
        var sdk = Singleton<SDKInteractive>.Instance;
        int coins = Saver.GetCoin();
        sdk.ShowTipsAnim(new GetResAnimArgs { tipsInfo = "tip" });
        var tip = Engine.Objects.Last(o => o.name == "tipsAnim(Clone)");
        float y = tip.transform.position.y;
        More("wait 1");
        Assert.True(tip.transform.position.y > y);
        More("wait 1.1");
        Assert.True(tip == null);

        sdk.UpdateCoins_Anim(23);
        More("wait 0.1");
        Assert.Equal(10, Engine.Objects.Count(o => o.name == "movingCoin(Clone)"));
        sdk.UpdateUICionsNum(3);
        More("wait 3");
        Assert.Equal(0, Engine.Objects.Count(o => o.name == "movingCoin(Clone)"));
        Assert.Equal((coins + 26).ToString(), Text("txt_totalCoin"));
        Assert.Equal(coins + 26, Saver.GetCoin());
    }

    [Fact]
    public void InterstitialsOnPauseAndAfterHalfAMinuteWithoutTouch()
    {
        StartRun();
        More("click btn_pause", "click btn_resume");
        Assert.Contains("phone: ShowInterstitial(pause)", output.ToString());

        for (int i = 0; i < 4; i++) More("wait 10", "tap 360 1200");
        Assert.DoesNotContain("ShowInterstitial(noaction)", output.ToString());
        More("wait 30.5");
        Assert.Contains("phone: ShowInterstitial(noaction)", output.ToString());

        // 各局之间重新开始：第 2、4 局结束后插屏，第 3 局结束后弹出好评
        var ends = new List<int>();
        var comments = new List<bool>();
        for (int game = 1; game <= 4; game++)
        {
            if (game > 1) More("click btn_restart", "wait 1");
            UntilEnd();
            ends.Add(Regex.Matches(output.ToString(), @"ShowInterstitial\(end\)").Count);
            comments.Add(Find("UIGoodComment") != null);
        }
        Assert.Equal(new[] { 0, 1, 1, 2 }, ends);
        Assert.Equal(new[] { false, false, true, false }, comments);
    }

    [Fact]
    public void TwoBackPressesWithinThreeSecondsQuit()
    {
        StartRun();
        More("key Escape", "wait 3.1", "key Escape");
        Assert.False(Application.quitRequested);

        More("wait 1", "key Escape");
        Assert.True(Application.quitRequested);
        Assert.Contains("OpenQuit", output.ToString());
    }

    [Fact]
    public void GameTimeComesFromThePhoneAndTheDailyResetComesAtTheStoredTime()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Saver.SetUpdateTime((now + 4).ToString());
        Run("wait 2");
        Assert.InRange(Singleton<Timer>.Instance.GameTime, now, now + 4);
        Assert.False(Saver.GetSignIsTime());

        More("wait 4");
        Assert.True(Saver.GetSignIsTime());
        Assert.Equal((now + 4 + 86400).ToString(), Saver.GetUpdateTime());

        More("pause", "wait 5");
        long counted = Singleton<Timer>.Instance.GameTime;
        More("resume");
        var backs = Regex.Matches(output.ToString(), @"-----TimeBack  :(\d+)");
        Assert.Equal(2, backs.Count);
        Assert.InRange(long.Parse(backs[1].Groups[1].Value), counted - 1, counted + 1);
    }
}
