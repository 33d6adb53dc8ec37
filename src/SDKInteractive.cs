/*
 * A scene singleton that receives string callbacks for payment, redeem codes, video availability
 * and completion, time and version, and routes each one to a UI panel. It also handles the menu
 * buttons, pause, the end screen and the coin display. The coin total lives in two places: Saver
 * holds the stored value, and the cached field coins drives the three coin labels. OnEndMoveToGem
 * writes the stored value at once and then counts the labels up in steps. ShowTipsAnim also
 * credits coins whenever its args carry resCount.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SDKInteractive : Singleton<SDKInteractive>
{
    private string versionName;
    public GameObject pauseUI;
    public RestartScript RestartScript;//复活窗口
    public UIShop UIShop;
    public UISign UISign;
    public UIGoodComment UIGoodComment;
    public UISetting UISetting;
    public GameObject player;
    public GameObject tipsAnimPre;
    public Text txt_totalCoin;
    public Text txt_shopCoin;
    public Text txt_signCoin;
    public Text txt_versionName;
    public Transform gird_movingCoinTarget;
    public GameObject ojb_coin;
    public Transform gird_movingCoin;
    /// <summary>
    /// Seconds since the last touch or key input. CheckTouchIntervalTime uses it to fire an idle
    /// interstitial.
    /// </summary>
    private float touchTime;

    #region CSharp与Java交互
    public void BuyDiams(string TempPayKey)
    {
        Debug.Log("----------------------------BuyDiams back    :" + TempPayKey);
        UIShop.BuyCoinsCallback(TempPayKey);
    }
    public void PayError(string str)
    {
        Debug.Log("----------------------------PayError   :" + str);
        GetResAnimArgs gr = new GetResAnimArgs();
        gr.tipsInfo = str;
        ShowTipsAnim(gr);
    }

    public void GetRedeemCode(string resId)
    {
        Debug.Log("----------------------------GetResId   :" + resId);
        // resId is a 1-based index into coinsNum, so "2" gives 6300. Non-numeric text makes
        // int.Parse throw, and ids outside 1–5 throw an index exception.
        int id = int.Parse(resId);
        int num = coinsNum[id - 1];
        // Plays the flying-coin effect and credits the amount through OnEndMoveToGem.
        UpdateCoins_Anim(num);
    }

    public void GetRedeemCodeErr(string str)
    {
        Debug.Log("----------------------------GetResIdErr  :" + str);
        GetResAnimArgs gr = new GetResAnimArgs();
        gr.tipsInfo = str;
        ShowTipsAnim(gr);
    }

    public void OpenQuit()
    {
        Debug.Log("---------- OpenQuit");
        Application.Quit();
    }

    public void ShowAdTip()
    {
        Debug.Log("-----------ShowAdTip");
        UIShop.ShowAdTip();
    }

    public void ShowComment()
    {
        Debug.Log("-----------Show good Comment");
        RestartScript.ShowComment();
        // playGameNum counts end screens, so the rating popup can appear only when this arrives
        // after exactly the third one. The flag is set first so the popup is not offered again.
        if (playGameNum == 3 && Saver.GetIsPopupComment())
        {
            Saver.SetIsPopupComment();
            UIGoodComment.Show();
        }
    }

    public void CommentBack()
    {
        Debug.Log("-----------Comment Back ,good Comment Award  :");
        GetResAnimArgs gr = new GetResAnimArgs();
        // A non-null resCount makes ShowTipsAnim credit these 500 coins as well as show the tip.
        gr.resCount = (500).ToString();
        gr.tipsInfo = "好评成功获得奖励";
        ShowTipsAnim(gr);
        RestartScript.CommentBack();
    }

    public void PayClose()
    {
        Debug.Log("-------------Can not Pay");
        UIShop.PayClose();
    }

    public void OpenAboutUs()
    {
        Debug.Log("-------------Open About Us");
        UISetting.OpenAboutUs();
    }

    public void OpenShare()
    {
        Debug.Log("-------------ES_Open  Share");
        RestartScript.OpenShare();
    }
    /// <summary>
    /// Set true by HasVideo("tryout") and false by NoAwardAds("tryout"). Other classes read it
    /// through HasTyrOutVideo.
    /// </summary>
    private bool m_HasTyrOutVideo;
    public bool HasTyrOutVideo
    {
        get { return m_HasTyrOutVideo; }
    }
    /// <summary>
    /// 视频回调
    /// </summary>
    public void HasVideo(string sAresAdEventStr)
    {
        // Unrecognised event strings fall through every case and are only logged.
        switch (sAresAdEventStr)
        {
            case "signin":
                UISign.HasVideo();
                break;
            case "free":
                RestartScript.HasFreeVideo();
                // The sign-in panel opens here only after the first end screen, and only if Saver
                // reports that sign-in is due.
                if(playGameNum==1&&Saver.GetSignIsTime())
                {
                    UISign.Show();
                }             
                break;
            case "tryout":
                m_HasTyrOutVideo=true;
                break;
            case "relive":
                RestartScript.HasReliveVideo();
                break;
        }
        Debug.Log("----------------------------Has Video" + sAresAdEventStr);
    }
    public void NoAwardAds(string sAresAdEventStr)
    {
        Debug.Log("----------------------------No AwardAds" + sAresAdEventStr);
        if (sAresAdEventStr == "tryout")
        {
            m_HasTyrOutVideo = false;
        }            
    }
    /// <summary>
    /// 视频回调
    /// </summary>
    public void VideoBack(string sAresAdEventStr)
    {      
        switch (sAresAdEventStr)
        {
            case "signin":
                UISign.VideoBack();
                break;
            case "free":
                RestartScript.FreeVideoBack();
                break;
            case "tryout":
                // After a try-out video, the role at Constant.ROLE_INDEX is marked as tried, the
                // try-using flag is set to 1, and scene 1 is reloaded. OnChangeScene loads the
                // same scene with the flag set to 0.
                Saver.SetIsTryUseOn(Constant.ROLE_INDEX);
                Saver.SetIsTryUseing(1);
                SceneManager.LoadScene(1);
                break;
            case "relive":
                Continue();
                break;
        }
        Debug.Log("----------------------------Video  Back   :" + sAresAdEventStr);
    }
    public void TimeBack(string time)
    {
        Debug.Log("-----TimeBack  :" + time);
        // long.Parse throws on non-numeric text. The value replaces the Timer clock outright.
        Singleton<Timer>.Instance.GameTime = long.Parse(time);
    }

    public void VersionName(string version)
    {
        versionName = version;
        Debug.Log("-----VersionName  :" + version);
        txt_versionName.text = "版本号：" + versionName;
    }

    public void ChannelName(string channel)
    {
        Debug.Log("-----ChannelName  :" + channel);
        // Reuses the version saved by VersionName. If the channel arrives first, the null version
        // concatenates as empty text.
        txt_versionName.text = "版本号：" + versionName+"("+channel+")";
    }
    #endregion

    #region CSharp与Java交互  打开子节面
    public void OnChangeScene()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.SetIsTryUseing(0);
        SceneManager.LoadScene(1);
    }

    public void Continue()
    {
        // The continue flag is stored before the revive window closes and the player resumes.
        Saver.SetIsGameContinue(1);
        RestartScript.Hide();
        player.GetComponent<playerScript>().Continue();
    }
    public void ShowResurgencePlane()
    {
    }

    /// <summary>
    /// 显示暂停界面
    /// </summary>
    public void ShowPauseUI()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        // Pausing only takes effect from PLAYING. In any other state the button only plays its
        // sound. HidePauseUI sets PLAYING without such a check.
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            GameManager._intance.gameState = GameControlState.PAUSE;

            pauseUI.SetActive(true);
            
            Saver.ShowInterstitial("pause");
        }
    }

    /// <summary>
    /// 隐藏暂停界面
    /// </summary>
    public void HidePauseUI()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        pauseUI.SetActive(false);
        GameManager._intance.gameState = GameControlState.PLAYING;
    }
    #region 主菜单界面：商城，礼包馆，签到，排行
    /// <summary>
    /// 打开商城
    /// </summary>
    public void ShowShop()
    {
        Singleton<Sound>.Instance.PlayEffect("button");

        // The revive/end window is closed before the shop opens over it.
        RestartScript.Hide();
        UIShop.Show();
    }

    public void OnClickSignIn()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        UISign.Show();
    }

    public void OnClickGoodComment()
    {
        Singleton<Sound>.Instance.PlayEffect("button");

        UIGoodComment.Show();
    }


    public void OnClickSetting()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        UISetting.Show();
    }
    #endregion
    #endregion

    #region MonoBehaviour
    private void Start()
    {
        // Seeds the cached count from storage. All later label updates add to this cache instead
        // of rereading Saver.
        coins = Saver.GetCoin();
        txt_totalCoin.text = coins.ToString();
    }
    #endregion

    #region 获取道具的动画效果
    public void UpdateTotalGoldNum(int addCoins)
    {
        coins += addCoins;
        // The stored total is increased from its own stored value, not from coins.
        Saver.SetCoin(Saver.GetCoin() + addCoins);
        txt_totalCoin.text = coins.ToString();
        txt_shopCoin.text = coins.ToString();
        txt_signCoin.text = coins.ToString();
    }

    /// <summary>
    /// Same delayed credit and count-up as UpdateCoins_Anim, but without the flying coins.
    /// </summary>
    public void UpdateUICionsNum(int addCoins)
    {
        StartCoroutine(OnEndMoveToGem(addCoins));
    }

    public void UpdateCoins_Anim(int cionsNum)
    {
        // Spawns ten coins, each staggered by delay (0.1 s). Coin i grows from zero toward a
        // random offset within ±120 at 0.1i s, flies to the target at 1.1+0.1i s, and is destroyed
        // at 1.6+0.1i s. The last coin (i=9) starts at 0.9 s and is gone at 2.5 s.
        for (int i = 0; i < 10; i++)
        {
            GameObject UI_coin = Object.Instantiate(ojb_coin);
            UI_coin.transform.SetParent(gird_movingCoin);
            UI_coin.transform.localPosition = Vector3.zero;
            UI_coin.transform.localScale = Vector3.one;
            Vector3 target = new Vector3(Random.Range(-120, 120), Random.Range(-120, 120), Random.Range(0F, 0));
            UI_coin.transform.rotation = Quaternion.Euler(0, 0, 0);
            UI_coin.transform.DOLocalMove(target, 0.6f).SetDelay(delay * i);
            UI_coin.transform.DOScale(Vector3.zero, 0.6f).From().SetDelay(delay * i);
            UI_coin.transform.DOLocalMove(gird_movingCoinTarget.localPosition, 0.6f).SetDelay(1.1f + i * delay);
            Destroy(UI_coin, 1.6f + i * delay);
        }
        StartCoroutine(OnEndMoveToGem(cionsNum));
    }

    IEnumerator OnEndMoveToGem(int value)
    {
        // Storage is updated before the 1.5 s wait, so the saved total is already correct even if
        // the object is disabled before the labels finish counting.
        Saver.SetCoin(Saver.GetCoin() + value);
        yield return new WaitForSeconds(1.5f);
        // Splits the credit into short steps. For example, 3 gives three steps of 1, and 20 gives
        // five steps of 4. Zero or negative values change only the stored total, not the labels.
        if (value <= 5)
        {
            for (int i = 0; i < value; i++)
            {
                coins++;
                txt_totalCoin.text = coins.ToString();
                txt_shopCoin.text = coins.ToString();
                txt_signCoin.text = coins.ToString();
                Singleton<Sound>.Instance.PlayEffect("collect_coin");
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            if (value % 5 == 0)
            {
                int num = value / 5;
                for (int i = 0; i < 5; i++)
                {
                    coins += num;
                    txt_totalCoin.text = coins.ToString();
                    txt_shopCoin.text = coins.ToString();
                    txt_signCoin.text = coins.ToString();
                    Singleton<Sound>.Instance.PlayEffect("collect_coin");
                    yield return new WaitForSeconds(0.1f);
                }
            }
            else
            {
                // Example: 23 gives ostNum 3 and num 5, so four steps of 5 are followed by a final
                // +3, making 23.
                int ostNum = value % 4;
                int num = (value - ostNum) / 4;
                for (int i = 0; i < 4; i++)
                {
                    coins += num;
                    txt_totalCoin.text = coins.ToString();
                    txt_shopCoin.text = coins.ToString();
                    txt_signCoin.text = coins.ToString();
                    Singleton<Sound>.Instance.PlayEffect("collect_coin");
                    yield return new WaitForSeconds(0.1f);
                }
                // The remainder is added in one silent step with no wait.
                coins += ostNum;
                txt_totalCoin.text = coins.ToString();
                txt_shopCoin.text = coins.ToString();
                txt_signCoin.text = coins.ToString();
            }
        }
    }

    public void ShowTipsAnim(GetResAnimArgs e)
    {
        GameObject resAnim = Object.Instantiate(tipsAnimPre);
        resAnim.GetComponent<GetResAnim>().Init(e);
        // After parenting, the local position and scale are reset so the popup sits 200 units
        // above this object's centre at unit scale.
        resAnim.transform.SetParent(transform);
        resAnim.transform.localPosition = new Vector3(0, 200, 0);
        resAnim.transform.localScale = Vector3.one;
        // The popup is destroyed after 2 s whatever its content.
        Destroy(resAnim, 2f);
        if (e.resCount != null)
        {
            // resCount must be integer text. int.Parse throws otherwise, after the popup has
            // already been created.
            StartCoroutine(OnEndMoveToGem(int.Parse(e.resCount)));
        }
    }
    #endregion

    #region CSharp与Java交互  打开
    /// <summary>
    /// Static, so it keeps counting across scene reloads. An "end" interstitial is requested on
    /// every second end screen (2, 4, …).
    /// </summary>
    static int playGameNum;
    public void ShowEndUI(int score, int gold)
    {
        playGameNum++;
        RestartScript.Show();
        RestartScript.UpdateScore(score, gold);
        if (playGameNum%2==0)
        {
            Saver.ShowInterstitial("end");
        }
    }
    #endregion
    int coins;
    /// <summary>
    /// Indexes 0–4 match redeem ids 1–5 in GetRedeemCode.
    /// </summary>
    private int[] coinsNum = new int[5] { 3000, 6300, 19800, 39100, 1000 };
    private float delay=0.1f;
    private int screenshotIndex;

    void Update()
    {
        CheckTouchIntervalTime();
        if (Input.GetKeyDown(KeyCode.A))
        {
            // The A key saves a screenshot at ten times the screen resolution, with file names
            // numbered from 0 upward.
            ScreenCapture.CaptureScreenshot("sreen" + screenshotIndex + ".png", 10);
            screenshotIndex++;
        }
    }
    /// <summary>检测触摸的间隔时间</summary>
    void CheckTouchIntervalTime()
    {
        // Counts only while there are no touches and no key or button held. After 30 s idle, it
        // requests the "noaction" interstitial and starts counting again.
        if (Input.touchCount <= 0 && !Input.anyKey)
        {
            touchTime += Time.deltaTime;
            if (touchTime >= 30)
            {
                Saver.ShowInterstitial("noaction");
                touchTime = 0;
            }
        }
        else
        {
            touchTime = 0;
        }
    }
}
