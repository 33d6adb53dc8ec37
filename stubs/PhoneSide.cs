// Stand-in for the phone side of the game (the Android activity reached through AndroidJavaClass/
// AndroidJavaObject): the ad network (a video is always there and always watched), billing (unpaid:
// only a test may switch it to paid), a small replacement of the redeem-code server (codes in
// redeem_codes.csv, each good once), version, channel, clock, market, share and exit. It answers as
// UnitySendMessage would: by name, to the GameObject "Timer" for TimeBack and "SDKInteractive" for all
// else. Calls it has no method for (interstitials, banners, share, QQ chat, vibration, pay statistics)
// only print a log line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal object target;

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject { target = new PhoneSide() };

        public void Call(string methodName, params object[] args)
        {
            var m = target?.GetType().GetMethod(methodName);
            if (m == null) Debug.Log("phone: " + methodName + "(" + string.Join(", ", args) + ")");
            else m.Invoke(target, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

public class PhoneSide
{
    /// <summary>Billing answers unpaid unless a test sets this.</summary>
    public static bool paid;
    /// <summary>The CHANNEL_NAME setting.</summary>
    public static string channel = Environment.GetEnvironmentVariable("CHANNEL_NAME") ?? "official";

    static void Answer(string method, object value = null, string to = "SDKInteractive") => GameObject.Find(to)?.SendMessage(method, value);

    public void HasAwardAds(string ev) => Answer("HasVideo", ev);
    public void ShowVideo(string ev) => Answer("VideoBack", ev);

    public void IsCanPay()
    {
        if (!paid) Answer("PayClose");
    }

    public void DoPay(int price, string productId, string productName, string productDesc)
    {
        if (paid) Answer("BuyDiams", productId);
        else Answer("PayError", "支付失败，未完成购买");
    }

    public void GetRedeemCode(string code)
    {
        string id = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "redeem_codes.csv")).Skip(1)
            .Select(l => l.Split(',')).FirstOrDefault(p => p[0] == code)?[1];
        if (id == null || PlayerPrefs.GetInt("redeem.used." + code) == 1)
        {
            Answer("GetRedeemCodeErr", "兑换码无效或已被使用");
            return;
        }
        PlayerPrefs.SetInt("redeem.used." + code, 1);
        Answer("GetRedeemCode", id);
    }

    public void GetVersionName() => Answer("VersionName", Application.version);
    public void GetChannelName() => Answer("ChannelName", channel);
    /// <summary>The phone's clock: the wall clock at the program's start plus the host's time since then.</summary>
    public void GetTime() => Answer("TimeBack", (Time.started + (long)Time.unscaledTime).ToString(), "Timer");
    public void IsShowComment() => Answer("ShowComment");
    public void GotoMarket() => Answer("CommentBack");
    public void SwitchShare() => Answer("OpenShare");
    public void SwitchAboutUs() => Answer("OpenAboutUs");
    public void IsShowAdTip() => Answer("ShowAdTip");
    public void ExitSDK() => Answer("OpenQuit");
}
