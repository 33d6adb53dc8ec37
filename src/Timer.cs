/*
 * A persistent singleton that keeps a seconds-based clock, m_GameTime, ticked once per second by
 * RegisterTime. TimeBack replaces the clock, and resuming the app resets it from Saver. When the
 * clock reaches the stored updateTime, the daily counters are reset and updateTime jumps past now
 * by whole days. Update also turns two Android back presses within 3 s into an exit call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : Singleton<Timer>
{
    private long m_GameTime;
    public long GameTime
    {
        get { return m_GameTime; }
        set { m_GameTime = value; }
    }
    private long updateTime;

    protected override void Awake()
    {
        base.Awake();
        // The next reset moment is stored as text. long.Parse throws if it is not numeric.
        updateTime = long.Parse(Saver.GetUpdateTime());
        StartCoroutine(RegisterTime());
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    float backPressCount;
    bool waitingSecondBack;
    float time;

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The first Escape opens a 3 s window. A second press inside that window calls
                // ExitSDK on the current Android activity.
                if (backPressCount == 0)
                {
                    backPressCount++;
                    waitingSecondBack = true;
                }
                else
                {
                    backPressCount = 0;
                    time = 0;
                    waitingSecondBack = false;
                    AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("ExitSDK");
                }
            }
        }
        // Closes the window once 3 s pass without a second press.
        if (waitingSecondBack)
        {
            time += Time.deltaTime;
            if (time >= 3)
            {
                backPressCount = 0;
                time = 0;
                waitingSecondBack = false;
            }
        }

    }
    IEnumerator RegisterTime()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so this clock stops while Time.timeScale is 0, as
            // during UIPause.Show.
            m_GameTime++;
            if (m_GameTime >= updateTime)
            {
                // Example: if updateTime is 1000 and the clock reads 1000+2·86400+5, daysPassed is
                // 2. updateTime then becomes 1000+3·86400, the first boundary after now, so missed
                // days trigger only one reset.
                long daysPassed = (m_GameTime - updateTime) / 86400L;

                //特殊情况，没有更新，或卡退到下一天才登陆游戏
                if (Saver.GetSignIn() >= 7)
                {
                    Saver.SetSignIn(0);
                }
                Saver.SetSignIsTime(3);
                PlayerPrefs.SetInt("GetGiftNum", 0);
                PlayerPrefs.SetInt("GetVideoNum", 0);
                Saver.SetFirstShare(0);
                // Sets the gift time to 60 s after the current clock, cast to int.
                Saver.SetGiftTime((int)m_GameTime + 60);
                updateTime += 86400L * (daysPassed + 1);
                Saver.SetUpdateTime(updateTime.ToString());
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void TimeBack(string time)
    {
        Debug.Log("-----TimeBack  :" + time);
        GameTime = long.Parse(time);
    }
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("离开游戏   :" + m_GameTime);
        }
        else
        {
            Debug.Log("进入游戏   :" + m_GameTime);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("没有网络  :");
                // Offline, the clock is taken from Saver.GetNowTime.
                m_GameTime = Saver.GetNowTime();
            }
            else
            {
                Debug.Log("有网络  :");
                if (Application.platform == RuntimePlatform.Android)
                {
                    // On Android with a network, nothing is assigned here. The clock changes only
                    // when TimeBack is later called.
                    Saver.GetTime();
                }
                else
                {
                    m_GameTime = Saver.GetNowTime();
                }
            }
        }
    }
}
