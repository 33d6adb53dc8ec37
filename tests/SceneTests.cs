using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Play
{
    [Fact]
    public void StartScreenFadesTheLogoThenLoadsTheGame()
    {
        Run("wait 1");
        Assert.Null(Find("btn_start"));
        Assert.NotNull(Find("txt_info"));

        More("wait 2", "click starBG");
        Assert.Null(Find("txt_info"));
        Assert.Null(Find("starBG"));

        More("click btn_start", "wait 0.1");
        Assert.NotNull(Find("player"));
        Assert.NotNull(Find("Timer"));
    }

    [Fact]
    public void DropInEndsPlayingAndTouchesSteer()
    {
        StartRun();
        Assert.Equal(GameControlState.PLAYING, State);
        int score = int.Parse(Text("scoreText"));
        More("wait 0.5");
        Assert.InRange(int.Parse(Text("scoreText")), score + 9, (int)Player.position.z + 10);

        Input.Tap(new Vector2(600, 300));
        Engine.Frame();
        Assert.Equal(2, Player.position.x);
        Engine.Frame();
        Assert.Equal(0, Player.position.x);

        Input.Tap(new Vector2(100, 300));
        Engine.Frame();
        Assert.Equal(-2, Player.position.x);
        Engine.Frame();

        Input.Tap(new Vector2(600, 1000));
        Engine.Frame();
        Assert.Equal(0, Player.position.x);

        More("hold 100 300", "wait 0.5", "hold 600 300", "wait 0.5", "show");
        Assert.Equal(2, Player.position.x);
        Assert.Matches(@"ball: 2\.0 \d+\.\d colorA\nrow \d+: colorA colorA colorA\n", output.ToString());
        More("release");
        Assert.Equal(0, Player.position.x);

        // a finger pressed on the right and lifted after sliding onto the left half: the ball goes back to the middle, and later presses still do
        var fingers = Engine.Objects.First(o => o.GetComponent<figerEvent>() != null);
        fingers.SendMessage("OnFingerDown", new FingerDownEvent { Position = new Vector2(600, 300) });
        fingers.SendMessage("OnFingerUp", new FingerUpEvent { Position = new Vector2(100, 300) });
        Engine.Frame();
        Assert.Equal(0, Player.position.x);
        More("hold 100 300", "wait 0.1", "release");
        Assert.Equal(0, Player.position.x);
    }

    [Fact]
    public void ARunLeapfrogsPagesTakesCoinsAndWallsAndEndsOnTheOtherColour()
    {
        StartRun();
        int mat = GameManager._intance.mat_Index;
        Drive(400);
        Assert.True(Player.position.z >= 400);
        Assert.Equal(22f, GameManager._intance.currentSpeed);
        Assert.NotEqual(mat, GameManager._intance.mat_Index);
        var pages = Enumerable.Range(1, 6).Select(k => Find("plane" + k).transform.position.z).OrderBy(z => z).ToList();
        Assert.Equal(Enumerable.Range(0, 6).Select(k => pages[0] + 20 * k), pages);
        Assert.True(pages[0] > 300);
        Assert.True(Saver.GetCoin() > 0);

        UntilEnd();
        More("show");
        Assert.True(Find("RestartScript").activeInHierarchy);
        Assert.Equal(Engine.Objects.First(o => o.name == "scoreText").GetComponent<Text>().text, Text("txt_score"));
        Assert.InRange(int.Parse(Text("txt_score")), 410, (int)Player.position.z + 10);
        Assert.Equal(Saver.GetCoin().ToString(), Text("txt_gold"));
        Assert.Equal(Text("txt_score"), Text("txt_bestScore"));
        Assert.Contains("txt_score: " + Text("txt_score"), output.ToString());
    }

    [Fact]
    public void PauseOnlyWhilePlayingStopsTheBallUntilResume()
    {
        Run("wait 3", "click btn_start", "click btn_pause");
        Assert.Null(Find("pauseUI"));

        More("wait 1", "click btn_pause");
        Assert.Equal(GameControlState.PAUSE, State);
        Assert.Contains("ShowInterstitial   :pause", output.ToString());
        float z = Player.position.z;
        More("wait 1");
        Assert.Equal(z, Player.position.z);

        More("click btn_sound");
        Assert.Equal(0, PlayerPrefs.GetInt("EFFECT_ISOPEN", 1));
        Assert.Equal("closeSound1", Find("btn_sound").GetComponent<Image>().overrideSprite.name);

        More("click btn_resume", "wait 0.5");
        Assert.Null(Find("pauseUI"));
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player.position.z > z);
    }

    [Fact]
    public void RestartFromTheEndScreenPlaysAgainWithoutTheTrialRole()
    {
        EndRun();
        Saver.SetIsTryUseing(1);

        More("click btn_restart", "wait 1");

        Assert.Equal(GameControlState.PLAYING, State);
        Assert.False(Saver.GetIsTryUseing());
        Assert.Null(Find("RestartScript"));
        Assert.InRange(Player.position.z, 0, 20);
    }

    [Fact]
    public void OnlineGiftPaysThenCountsDownAgain()
    {
        EndRun();
        int coins = Saver.GetCoin();

        More("click btn_gift", "wait 0.5");
        int gift = Saver.GetCoin() - coins;
        Assert.InRange(gift, 200, 299);
        Assert.Equal("+" + gift, Text("txt_gift"));
        Assert.NotNull(Find("image_coin"));

        More("wait 2");
        Assert.Null(Find("btn_gift"));
        Assert.Null(Find("image_coin"));
        Assert.Matches("^09 : 5[0-9]$", Text("txt_gift"));
        Assert.Equal((coins + gift).ToString(), Text("txt_totalCoin"));
    }

    [Fact]
    public void RolesAreChosenByDragAndUnlockedWithCoinsElseTheShopOpens()
    {
        PlayerPrefs.SetInt("TotalGoldNum", 6000);
        EndRun();
        int coins = Saver.GetCoin();

        More("drag 0.11");
        Assert.Equal(1, Constant.ROLE_INDEX);
        More("click btn_unlock", "wait 1");
        Assert.Equal(coins - 5000, Saver.GetCoin());
        Assert.Equal(1, Saver.GetRoleUnlock(1));
        Assert.Equal(1, PlayerPrefs.GetInt("ROLE_INDEX"));
        Assert.Null(Find("btn_unlock"));

        More("drag 0.11", "click btn_unlock", "wait 1");
        Assert.Equal(2, Constant.ROLE_INDEX);
        Assert.Equal(1, PlayerPrefs.GetInt("ROLE_INDEX"));
        Assert.NotNull(Find("UIShop"));
        Assert.Null(Find("RestartScript"));
    }

    [Fact]
    public void SettingsToggleSoundAndOpenRedeemCodeAndAboutUs()
    {
        EndRun();
        var music = Find("Sound").GetComponent<AudioSource>();
        More("click btn_setting", "wait 0.5", "click btn_settingSound");
        Assert.False(music.isPlaying);
        Assert.Equal("closeSound1", Find("btn_settingSound").GetComponent<Image>().overrideSprite.name);
        More("click btn_settingSound");
        Assert.True(music.isPlaying);
        Assert.Equal("sound1", Find("btn_settingSound").GetComponent<Image>().overrideSprite.name);

        More("click btn_settingShare");
        Assert.Contains("Share(小动物大逃亡)", output.ToString());

        More("click btn_redeem", "wait 0.5");
        Assert.Null(Find("UISetting"));
        Assert.NotNull(Find("UIRedeemCode"));
        More("click btn_redeemBack", "wait 0.5", "click btn_aboutUs", "wait 0.5");
        Assert.NotNull(Find("UIAboutUs"));
        More("click btn_aboutBack", "wait 0.5", "click btn_settingBack", "wait 0.5");
        Assert.Null(Find("UISetting"));
        Assert.Null(Find("UIAboutUs"));
    }

    [Fact]
    public void KeyATakesNumberedScreenshots()
    {
        File.Delete("sreen0.png");
        File.Delete("sreen1.png");
        StartRun();

        More("key A", "key A");

        Assert.True(File.Exists("sreen0.png"));
        Assert.True(File.Exists("sreen1.png"));
    }

    [Fact]
    public void AudioSpriteButtonsDriveItsSource()
    {
        StartRun();
        var audio = Find("audioSprite").GetComponent<AudioSource>();

        More("tap 50 1195");
        Assert.True(audio.isPlaying);
        More("tap 50 1135");
        Assert.False(audio.isPlaying);
        More("tap 50 1195", "tap 50 1075");
        Assert.False(audio.isPlaying);
        Assert.Equal(0, Player.position.x);
    }

    [Fact]
    public void WaitingSpinnerCameraBackgroundAndRestartButton()
    {
        StartRun();
        GameManager._intance.setWaiting(true);
        More("wait 0.1");
        var spinner = Find("circle2").transform;
        float angle = spinner.eulerAngles.z;
        More("wait 0.5");
        Assert.True(spinner.eulerAngles.z > angle);
        GameManager._intance.setWaiting(false);
        Assert.Null(Find("waiting"));

        var camera = Find("Main Camera").transform;
        float offset = camera.position.z - Player.position.z;
        More("wait 2.5");
        Assert.InRange(camera.position.z - Player.position.z, offset - 0.5f, offset + 0.5f);
        var top = Find("background").GetComponent<Renderer>().material.GetColor("_TopColor");
        Assert.Equal(Find("background").GetComponent<bgColor>().bgColor_Top[GameManager._intance.mat_Index], top);

        UntilEnd();
        Assert.Equal(new Vector3(360, 1280 * 0.29f, 0), Find("btn_restart").transform.position);
    }
}
