/*
 * Persists game flags, counters and timestamps in PlayerPrefs, with Get/Set pairs sharing one
 * string key, and forwards platform requests to the Android activity. Every boolean getter reads
 * an int whose missing value is 0. Some map 0 to false, while the continue, popup, first-share and
 * first-pay getters map 0 to true, so a fresh install reads as not yet done. Nothing here calls
 * PlayerPrefs.Save, so writes follow Unity's own save timing. The Android bridge methods each look
 * up the current activity and call a named Java method, and do nothing on other platforms.
 */
using UnityEngine;
using System;

public static class Saver
{
    //小游戏进度-------------------------------------------------------------------------------
    public static int GetProgress()
    {
        return 0;
    }

    public static void SetProgress(int index)
    {
    }
    //-----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static int GetCoin() //返回拥有现金值
    {
        // Reads the coin total under key TotalGoldNum; a key that was never written yields 0.
        return PlayerPrefs.GetInt("TotalGoldNum",0);
    }

    /// <summary>
    /// Stores the absolute total, not a delta. To add 20 to a balance of 50, a caller passes 70,
    /// e.g. SetCoin(GetCoin() + 20). No range check is made, so negative values are stored as
    /// given.
    /// </summary>
    public static void SetCoin(int num)
    {
        PlayerPrefs.SetInt("TotalGoldNum", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static int GetRoleUnlock(int id)
    {
        // Per-id unlock value under "ROLE_" + id, so id 3 reads key ROLE_3. It is a raw int rather
        // than a flag, and SetRoleUnlock may store any number there.
        return PlayerPrefs.GetInt("ROLE_" + id, 0);
    }

    public static void SetRoleUnlock(int id,int num)
    {
        PlayerPrefs.SetInt("ROLE_" + id, num);
    }
    public static bool GetRoleOwn(int id, string name) //角色是否拥有
    {
        // Id 1 counts as owned regardless of what is stored. It needs no SetRoleOwn call, and no
        // key can make it read as unowned.
        if (id == 1)
            return true;

        // The key joins id and name, so id 2 with name "Cat" reads Role_2_Cat, and the same id
        // under another name is a separate entry. The prefix is written Role_ here, unlike ROLE_
        // in the unlock methods, so keep the exact spelling when adding readers or writers.
        if (PlayerPrefs.GetInt("Role_" + id + "_" + name, 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetRoleOwn(int id, string name)
    {
        // Only ever writes 1; no method in this class clears ownership once it is set.
        PlayerPrefs.SetInt("Role_" + id + "_" + name, 1);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetIsTryUseOn(int index)
    {
        // Per-index flag, so index 4 reads IsTryUseOn4. Any nonzero stored value counts as on, and
        // an absent key as off.
        if(PlayerPrefs.GetInt("IsTryUseOn" + index, 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetIsTryUseOn(int index)
    {
        // Sets the flag only to 1; this class offers no way to turn a given index back off.
        PlayerPrefs.SetInt("IsTryUseOn"+ index, 1);
    }

    public static bool GetIsTryUseing()
    {
        // Single global flag. Unlike the per-index IsTryUseOn keys, it can be cleared by passing 0
        // to SetIsTryUseing.
        if (PlayerPrefs.GetInt("IsTryUseing", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetIsTryUseing(int num)
    {
        // Any nonzero num reads back as true in GetIsTryUseing.
        PlayerPrefs.SetInt("IsTryUseing", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetIsGameContinue()//获得 保存游戏进度
    {
        // Inverted sense: a never-written key (0) reads as true, and any nonzero value makes it
        // false. SetIsGameContinue(1) turns it off and SetIsGameContinue(0) turns it back on.
        if (PlayerPrefs.GetInt("IsGameContinue", 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SetIsGameContinue(int num)//保存 保存游戏进度
    {
        PlayerPrefs.SetInt("IsGameContinue", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetIsPopupComment() //获得 游戏是否让玩家评价
    {
        // Same inverted sense: true until SetIsPopupComment has run once. It then stays false,
        // since nothing in this class writes 0 back to IsPopupComment.
        if (PlayerPrefs.GetInt("IsPopupComment", 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SetIsPopupComment()
    {
        PlayerPrefs.SetInt("IsPopupComment", 1);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static void SetTimer()
    {
        // Saves the local day of month, hour, minute and second as four separate ints. Month and
        // year are not stored, so GetTimer alone can't tell two moments on the same day number of
        // different months apart.
        PlayerPrefs.SetInt("Timer_D", DateTime.Now.Day);
        PlayerPrefs.SetInt("Timer_H", DateTime.Now.Hour);
        PlayerPrefs.SetInt("Timer_M", DateTime.Now.Minute);
        PlayerPrefs.SetInt("Timer_S", DateTime.Now.Second);
    }

    public static int GetTimer(string timeType)
    {
        // timeType must be exactly "D", "H", "M" or "S" (case matters). Any other string, null
        // included, matches no case and falls through to -1.
        switch (timeType)
        {
            case "D":
                // GetInt without a default yields 0 when SetTimer has never run. For D a 0 can
                // only mean unset, since days run 1 to 31; for H, M and S a 0 is ambiguous.
                return PlayerPrefs.GetInt("Timer_D");
            case "H":
                return PlayerPrefs.GetInt("Timer_H");
            case "M":
                return PlayerPrefs.GetInt("Timer_M");
            case "S":
                return PlayerPrefs.GetInt("Timer_S");
        }

        // -1 lies outside every range SetTimer can store, so callers can tell an unrecognised type
        // from a real reading.
        return -1;
    }
    //----------------------------------------------------------------------------------------

    // 将秒数换成时分秒格式   
    public static string TimeCycle(Int64 time)
    {
        // Splits a count of seconds into parts. For example, 3725 gives hour "1", minute "2" (3725
        // % 3600 = 125, 125 / 60 = 2) and second "5" (3725 % 60).
        string hour = (time / 3600).ToString();
        string minute = (time % 3600 / 60).ToString();
        string second = (time % 60).ToString();

        // Each part is rebuilt as two digits. A one-character string becomes 0 followed by that
        // digit, and a two-character string is split into its two digits. So 3725 formats as
        // 01:02:05, and 45296 (12 h, 2096 s left, 34 min, 56 s) as 12:34:56.
        return string.Format("{0}{1}:{2}{3}:{4}{5}", hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0, hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0, minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
            second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0, second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1)));
    }
    //-----------------------------------------------------------------------------------------

    public static string GetUpdateTime()
    {
        // Kept as a string, not an int; until SetUpdateTime runs, the fixed default string is
        // returned. The key is spelled FixedUndateTime and must stay exactly so for existing saved
        // values to be found.
        return PlayerPrefs.GetString("FixedUndateTime", "1514736000");
    }

    public static void SetUpdateTime(string time)
    {
        PlayerPrefs.SetString("FixedUndateTime", time);
    }

    public static int GetNowTime()
    {
        // Parses the decimal string from GetTimeStamp back into a number, giving the current Unix
        // seconds as an int.
        return int.Parse(GetTimeStamp());
    }

    /// <summary>
    /// Counts whole seconds since the Unix epoch using UtcNow, so the device's time zone doesn't
    /// shift the result. Convert.ToInt64 rounds the fractional seconds to the nearest integer (ties
    /// to even) rather than truncating them.
    /// </summary>
    public static string GetTimeStamp()
    {
        //当前时间
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0))
            .TotalSeconds).ToString();
    }

    //----------------------------------------------------------------------------------------
    public static string GetGiftCountDown()
    {
        // Countdown string under GiftCountDown, falling back to the same fixed default string as
        // the update time when never set.
        return PlayerPrefs.GetString("GiftCountDown", "1514736000");
    }

    public static void SetGiftCountDown(string str)
    {
        // Stores whatever string it is given without parsing or validating it.
        PlayerPrefs.SetString("GiftCountDown", str);
    }

    public static string GetVideoCountDown()
    {
        // Same scheme as the gift countdown, but under its own key VideoCountDown, so the two
        // values never overwrite each other.
        return PlayerPrefs.GetString("VideoCountDown", "1514736000");
    }

    public static void SetVideoCountDown(string str)
    {
        PlayerPrefs.SetString("VideoCountDown", str);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static int GetSignIn()
    {
        // Raw int under SignIn, 0 when never written; SetSignIn replaces it outright rather than
        // adding to it.
        return PlayerPrefs.GetInt("SignIn",0);
    }

    public static void SetSignIn(int num)
    {
        PlayerPrefs.SetInt("SignIn", num);
    }
    //-----------------------------------------------------------------------------------------

    //-----------------------------------------------------------------------------------------
    public static bool GetSignIsTime()
    {
        // 0 or an absent key reads as false; any nonzero value passed to SetSignIsTime reads as
        // true.
        if (PlayerPrefs.GetInt("SignIsTime", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetSignIsTime(int num)
    {
        PlayerPrefs.SetInt("SignIsTime", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetFirstShare()
    {
        // Inverted like GetIsGameContinue: true until a nonzero value is stored under FirstShare.
        // SetFirstShare(1) makes it false, and SetFirstShare(0) resets it.
        if (PlayerPrefs.GetInt("FirstShare", 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SetFirstShare(int num)
    {
        PlayerPrefs.SetInt("FirstShare", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetIsClickShare()
    {
        // Plain sense, unlike FirstShare: false until a nonzero value is stored under
        // IsClickShare.
        if (PlayerPrefs.GetInt("IsClickShare", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetIsClickShare(int num)
    {
        PlayerPrefs.SetInt("IsClickShare", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetFirstPay(int id)
    {
        // Per-id flag with inverted sense: id 5 reads FirstPay5 and is true while that key is 0 or
        // absent. Each id is independent, so setting one id leaves the others reading true.
        if (PlayerPrefs.GetInt("FirstPay" + id, 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SetFirstPay(int id, int num)
    {
        PlayerPrefs.SetInt("FirstPay" + id, num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static int GetGiftTime()
    {
        // The stored key is E_OnlineGift, which must be kept as written to reach existing values;
        // it reads 0 when never set.
        return PlayerPrefs.GetInt("E_OnlineGift", 0);
    }
    
    public static void SetGiftTime(int num)
    {
        PlayerPrefs.SetInt("E_OnlineGift", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static int GetVideoTime()
    {
        // Int under VideoTime, separate from the string kept under VideoCountDown.
        return PlayerPrefs.GetInt("VideoTime", 0);
    }

    public static void SetVideoTime(int num)
    {
        PlayerPrefs.SetInt("VideoTime", num);
    }
    //----------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------
    public static bool GetIsComment()
    {
        // False until a nonzero value is stored; it is a separate key from IsPopupComment, which
        // uses the inverted sense.
        if (PlayerPrefs.GetInt("IsComment", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetIsComment(int num)
    {
        PlayerPrefs.SetInt("IsComment", num);
    }
    //----------------------------------------------------------------------------------------

    //调用Android震动----------------------------------------------------------------------------------------
    public static void SetVibrator()
    {
        // Every Android method below repeats this pattern: fetch UnityPlayer's static
        // currentActivity through JNI and invoke a named Java method on it. That method must exist
        // on the activity with parameters matching the passed types, or Call throws at runtime.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Calls SetVibrator with no arguments, so no duration or pattern is chosen from this
            // side.
            jp.Call("SetVibrator");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android兑换码----------------------------------------------------------------------------------------
    public static void DoRedeemCode(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Forwards key as the single argument to the Java method GetRedeemCode, whose name
            // differs from this method's. Renaming either side means updating this string.
            jp.Call("GetRedeemCode", key);
        }
    }//----------------------------------------------------------------------------------------

    //调用Android获取版本号----------------------------------------------------------------------------------------
    public static void GetVersionName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Uses the void form of Call, so no version name comes back to the caller through this
            // method.
            jp.Call("GetVersionName");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android获取渠道号----------------------------------------------------------------------------------------
    public static void GetChannelName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Same void call as GetVersionName; nothing is returned to the caller here.
            jp.Call("GetChannelName");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android判断是否可以支付----------------------------------------------------------------------------------------
    public static void IsCanPay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Also void, so this method itself can't report whether paying is possible.
            jp.Call("IsCanPay");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android支付----------------------------------------------------------------------------------------
    public static void DoPay(int price, string productId, string productName, string productDesc)
    {
        // Logged before the platform check, so it prints in the editor and on other platforms even
        // though no payment starts there.
        Debug.Log("------------DoPay   :" + productId);
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("------------RuntimePlatform.Android");
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Argument order and types (int, string, string, string) must match the Java DoPay
            // signature. Price is passed as the int given, with no unit conversion here.
            jp.Call("DoPay", price, productId, productName, productDesc);
        }
    }//----------------------------------------------------------------------------------------

    //统计现价支付
    public static void StatisticsPay(double money, string productId, int number, double coin)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes double, string, int and double in that order; the doubles keep their
            // fractional part, unlike the int price in DoPay.
            jp.Call("StatisticsPay", money, productId, number, coin);
        }
    }

    //调用Android是否添加评论----------------------------------------------------------------------------------------
    public static void IsShowComment()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("IsShowComment");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android跳转到应用商店----------------------------------------------------------------------------------------
    public static void GotoMarket()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("GotoMarket");
        }
    }//----------------------------------------------------------------------------------------

    //调用Android分享----------------------------------------------------------------------------------------
    public static void Share(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // url is passed through unchanged; an empty or null value is not checked here.
            jp.Call("Share",url);
        }
    }//----------------------------------------------------------------------------------------

    //调用Android横幅广告----------------------------------------------------------------------------------------
    public static void ShowBanner(string sBrameroAdEventStr)
    {
        // Logs on every platform, but only Android reaches the Java call.
        Debug.Log("--------------ShowBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("ShowBanner", sBrameroAdEventStr);
        }
    }//---------------------------------------------------------------------------------------

    //关闭插件
    public static void CloseBanner()
    {
        Debug.Log("--------------CloseBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Takes no arguments, so closing doesn't need the string that ShowBanner was given.
            jp.Call("CloseBanner");
        }
    }//---------------------------------------------------------------------------------------

    //是否展示引导界面使用
    public static void IsShowAdTip()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("IsShowAdTip");
        }
    }

    //调用Android电影广告----------------------------------------------------------------------------------------
    public static void CheckHasAwardAds(string sBrameroAdEventStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // The Java method is named HasAwardAds, not CheckHasAwardAds; the event string is
            // forwarded as is.
            jp.Call("HasAwardAds", sBrameroAdEventStr);
        }
    }//---------------------------------------------------------------------------------------

    //开启插件
    public static void ShowVideo(string sBrameroAdEventStr)
    {
        Debug.Log("------------ShowVideo  " + sBrameroAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Forwards the same kind of event string that the banner and interstitial calls take.
            jp.Call("ShowVideo", sBrameroAdEventStr);
        }
    }//-----------------------------------------------------开启插件-------------------------

    //开启插件
    public static void ShowInterstitial(string sBrameroAdEventStr)
    {
        Debug.Log("------------ShowInterstitial   :" + sBrameroAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("ShowInterstitial", sBrameroAdEventStr);
        }
    }//-----------------------------------------------------开启插件-------------------------

    //打开关于我们
    public static void SwitchAboutUs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("SwitchAboutUs");
        }
    }//------------------------------------------------------打开关于我们-------------------------

    //打开分享界面
    public static void SwitchShare()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("SwitchShare");
        }
    }//------------------------------------------------------打开分享界面-------------------------

    //调用Android获取时间
    public static void GetTime()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            // Void call, so no time is returned here; GetTimeStamp and GetNowTime above read the
            // device clock instead.
            jp.Call("GetTime");
        }
    }//------------------------------------------------------调用Android获取时间-------------------------

    //跳转到qq聊天
    public static void SkipQQChat()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jp = jo.GetStatic<AndroidJavaObject>("currentActivity");
            jp.Call("SkipQQChat");
        }
    }//------------------------------------------------------跳转到qq聊天-------------------------
}
