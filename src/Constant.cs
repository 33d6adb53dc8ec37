/*
 * Holds the game's shared runtime values as statics and keeps coins, high score, chosen role and
 * the gift timer in PlayerPrefs. Init loads coins, checks the gift timer and loads the role, so it
 * must run before these values are read. In the gift cycle, SetTimer stamps the current day, hour,
 * minute and second; CheckIsGiftAvailable compares them with now and raises IS_GIFT_AVAILABLE;
 * GetGift pays out and restarts the timer.
 */
using UnityEngine;
using System;

#region Constant values

public class Constant
{
   
    //-------------------------------排行榜-------------------------

    public const long initialTime = 1514736000;
    public const string FixedUndateTime = "FixedUndateTime";
    public const string E_OnlineGift = "E_OnlineGift";
    private static DateTime time;

    //----------------------------游戏数据信息-----------------------
    public static int SCORE = 0;     //游戏积分
    public static int HISCORE = 0;   //历史最高积分
    public static int COIN = 0;      //游戏金币
    public static int BONUS_COUNT = 1;//领取离线奖励的倍率
    public static int LEVEL = 1;     //等级
    public static int ROLE_INDEX = 0;  //当前玩家形象

    //------------------------------界面--------------------------
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_EXIT = "exit";
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_SIGNIN = "signin";
    public const string PAGE_RESTART = "restart";
    public const string PAGE_FREE = "free";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_END = "end";
    public const string PAGE_TRYOUT = "tryout";
    public const string PAGE_RELIVE = "relive";


    //测试数据
    public static bool IS_PAUSE = false;     //游戏是否暂停
    public static bool IS_First = true;

    public static bool IS_GIFT_AVAILABLE = false;
    public static int GIFT_TIME_SEC_REMAIN = 0;

    /// <summary>
    /// Wait in minutes; the checks multiply it by 60.
    /// </summary>
    public static int MinNeed = 1;  //等待多少分钟可以领奖
    /// <summary>
    /// Integer Random.Range excludes the maximum, so a gift is 300 to 499 coins.
    /// </summary>
    public static int MaxGift = 500;
    public static int MinGift = 300;


    public static void Init()
    {
        COIN = GetCoin();

        CheckIsGiftAvailable();
        GetRole();
    }

    public static int GetHiScore()
    {
        // A missing key reads as 0.
        HISCORE = PlayerPrefs.GetInt("HISCORE");
        return HISCORE;
    }

    public static void CheckHiScore()
    {
        if (SCORE > GetHiScore())
        {
            SetHiScore();
        }
    }

    public static void SetHiScore()
    {
        // Writes SCORE unconditionally, so the caller decides whether it beats the stored best.
        PlayerPrefs.SetInt("HISCORE", Constant.SCORE);
    }

    public static void SetCoin()
    {
        PlayerPrefs.SetInt("COIN", COIN);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("COIN");
    }

    public static void GetRole()
    {
        ROLE_INDEX = PlayerPrefs.GetInt("ROLE_INDEX");
    }

    public static void SaveRole()
    {
        PlayerPrefs.SetInt("ROLE_INDEX", ROLE_INDEX);
    }

    public static void GetTime()
    {
    }

    public static void SetTimer()
    {
        PlayerPrefs.SetInt("Timer_D", DateTime.Now.Day);
        PlayerPrefs.SetInt("Timer_H", DateTime.Now.Hour);
        PlayerPrefs.SetInt("Timer_M", DateTime.Now.Minute);
        PlayerPrefs.SetInt("Timer_S", DateTime.Now.Second);
    }

    public static bool CheckIsGiftAvailable()
    {
        // Once the flag is set it stays set until GetGift clears it, and no time is read.
        if (IS_GIFT_AVAILABLE)
        {
            return true;
        }
        int TimerDay_Last = PlayerPrefs.GetInt("Timer_D");
        int TimerHour_Last = PlayerPrefs.GetInt("Timer_H");
        int TimerMinute_Last = PlayerPrefs.GetInt("Timer_M");
        int TimerSecond_Last = PlayerPrefs.GetInt("Timer_S");
        DateTime dt = DateTime.Now;
        int TimerDay_Cur = dt.Day;
        int TimerHour_Cur = dt.Hour;
        int TimerMinute_Cur = dt.Minute;
        int TimerSecond_Cur = dt.Second;

        GIFT_TIME_SEC_REMAIN = MinNeed * 60;

        //超过一天，直接开启
        if (TimerDay_Cur != TimerDay_Last && (TimerHour_Cur + 24 - TimerHour_Last > 1 || dt.AddDays(-1).Day != TimerDay_Last))
        {
            // A differing day-of-month opens the gift at once, but for hour 23 of yesterday to hour 0,
            // whose seconds are counted below. On first launch the stored day is 0, which no date has, so the gift opens.
            IS_GIFT_AVAILABLE = true;
            SetTimer();
            return true;
        }
        //超过1小时，直接开启
        if (TimerHour_Cur - TimerHour_Last > 1)
        {
            IS_GIFT_AVAILABLE = true;
            SetTimer();
            return true;
        }
        int timeDif = TimerMinute_Cur - TimerMinute_Last + (TimerHour_Cur - TimerHour_Last + (TimerDay_Cur != TimerDay_Last ? 24 : 0)) * 60;

        // Within the hour or across the next, seconds elapsed come from the hour, minute and second fields. Example:
        // stamped 10:20:40, now 10:21:10 gives 10 - 40 + 60 = 30, so timeRemain is 60 - 30 = 30
        // and the method returns false.
        int timeDif_Sec = TimerSecond_Cur - TimerSecond_Last + timeDif * 60;

        Debug.Log("CurSec:" + TimerSecond_Cur + "    LastSec:" + TimerSecond_Last);
        int timeRemain = MinNeed * 60 - timeDif_Sec;
        Debug.Log("Gift Remained Sec:" + timeRemain);
        GIFT_TIME_SEC_REMAIN = timeRemain;
        if (timeRemain <= 0)
        {
            IS_GIFT_AVAILABLE = true;
            SetTimer();
            return true;
        }
        return false;
    }

    public static void GetCurrentTime()
    {
    }

    public static int GetGift()
    {
        // Pays out without checking IS_GIFT_AVAILABLE, then clears it and restamps the timer so
        // the wait starts over.
        int moneyRecieved = UnityEngine.Random.Range(MinGift, MaxGift);
        COIN += moneyRecieved;
        SetCoin();
        Debug.Log("Gift is now Unavailable");
        IS_GIFT_AVAILABLE = false;
        SetTimer();

        return moneyRecieved;
    }

}


#endregion
