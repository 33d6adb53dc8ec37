/*
 * Daily sign-in panel. LoadingSign reads the saved count of claimed days into m_day, marks earlier
 * days as claimed, and enables the claim button only on index m_day when Saver reports that the
 * sign time has come. Claiming runs GetSignOk: the day number picks a coin reward, multiplied by
 * count (1 from the button, 2 from VideoBack), then it updates the visuals, increments and saves
 * m_day and clears the time flag. HasVideo rewires the button to open a video offer plane instead.
 * Update refreshes the countdown text every frame from updateTime.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class UISign : MonoBehaviour
{

    public GameObject box;

    public GameObject[] img_SignsOk;
    public Image[] img_days;

    public Button btn_get;
    public GameObject showVideoPlaneMask;
    public GameObject img_videoPlane;


    public Text txt_timer;
    long updateTime;

    int m_day;

    public void DoubleGetSign()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        showVideoPlaneMask.SetActive(false);
        Saver.ShowVideo("signin");
    }

    public void OnClickHide()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }

    void ShowVideoPlane()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        showVideoPlaneMask.SetActive(true);
        img_videoPlane.transform.localScale = Vector3.one;
        img_videoPlane.transform.DOScale(Vector2.zero, 0.4f).From().SetEase(Ease.OutBack);
    }

    public void CloseVideoPlane()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        showVideoPlaneMask.SetActive(false);
        img_videoPlane.transform.DOScale(Vector2.zero, 0.2f);
    }

    void LoadingSign()
    {
        // 签到时间
        updateTime = long.Parse(Saver.GetUpdateTime());

        btn_get.GetComponent<Image>().color = Color.gray;

        btn_get.onClick.RemoveAllListeners();                   // 先清除之前的。
        // Default action claims the single reward; HasVideo can later replace it with the video
        // offer.
        btn_get.onClick.AddListener(delegate { GetSignOk(1); });
        btn_get.enabled = false;

        m_day = Saver.GetSignIn();
        for (int i = 0; i < img_SignsOk.Length; i++)
        {
            // Days at or after m_day are unclaimed: with m_day 2, indices 0 and 1 show claimed,
            // and index 2 is the one that can be claimed when the time flag is set.
            if (m_day <= i)
            {
                img_SignsOk[i].SetActive(false);
                img_days[i].overrideSprite = Resources.Load("tex/sign2", typeof(Sprite)) as Sprite;

                if (m_day == i && Saver.GetSignIsTime() == true)
                {
                    btn_get.GetComponent<Image>().color = Color.white;
                    btn_get.enabled = true;

                    Saver.CheckHasAwardAds("signin");
                }
            }
            else
            {
                img_SignsOk[i].SetActive(true);
                img_days[i].overrideSprite = Resources.Load("tex/sign1", typeof(Sprite)) as Sprite;
            }
        }
    }

    public void GetSignOk(int count)
    {
        // m_day counts claimed days, so the day being claimed is one more: m_day 2 gives DAY 3 and
        // 300 coins, or 600 with count 2. A DAY outside 1–7 leaves COINS at 0.
        int DAY = m_day + 1;
        int COINS = 0;
        switch (DAY)
        {
            case 1:
            case 2: COINS = 100 * count; break;

            case 3: COINS = 300 * count; break;

            case 4:
            case 5:
            case 6: COINS = 200 * count; break;

            case 7: COINS = 500 * count; break;
        }

        Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(COINS);

        // Uses m_day before the increment, so it must be a valid index into both img_SignsOk and
        // img_days.
        img_SignsOk[m_day].SetActive(true);
        img_days[m_day].overrideSprite = Resources.Load("tex/sign1", typeof(Sprite)) as Sprite;

        btn_get.GetComponent<Image>().color = Color.gray;
        btn_get.enabled = false;

        m_day++;
        Saver.SetSignIn(m_day);
        // Clears the flag that Update reads to choose between the claim text and the countdown.
        Saver.SetSignIsTime(0);
    }

    public void Show()
    {
        // Scales are set to one first so the From() tweens end at full size even after Hide shrank
        // them to zero.
        for (int i = 0; i < box.transform.childCount; i++)
        {
            box.transform.GetChild(i).localScale = Vector2.one;
        }
        btn_get.transform.localScale = Vector2.one;

        gameObject.SetActive(true);
        for (int i = 0; i < box.transform.childCount; i++)
        {
            // Each child starts 0.05s after the previous one for a staggered pop-in; the button
            // follows at 0.5s.
            box.transform.GetChild(i).DOScale(new Vector2(0f, 0f), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.05f * i);
        }
        btn_get.transform.DOScale(new Vector2(0f, 0f), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.5f);

        LoadingSign();
    }

    void Hide()
    {
        float dur = 0;
        // dur sums the per-child delays 0.02*i; with four children that is 0+0.02+0.04+0.06 =
        // 0.12s, the wait before IEEndHide deactivates the panel.
        for (int i = 0; i < box.transform.childCount; i++)
        {
            float delay = 0.02f * i;
            dur += delay;
            box.transform.GetChild(i).DOScale(new Vector2(0f, 0f), 0.3f).SetEase(Ease.InBack).SetDelay(delay);
        }
        btn_get.transform.DOScale(new Vector2(0f, 0f), 0.3f).SetEase(Ease.InBack).SetDelay(0.3f);

        StartCoroutine(IEEndHide(dur));
    }

    IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        gameObject.SetActive(false);
    }

    void Update()
    {
        // While the flag is set, every frame forces the button enabled and white; otherwise only
        // the timer text changes.
        if (Saver.GetSignIsTime() == true)
        {
            txt_timer.text = "当前可以领取";
            btn_get.GetComponent<Image>().color = Color.white;
            btn_get.enabled = true;
        }
        else
        {
            // Remaining time is updateTime minus the timer's GameTime, formatted by
            // Saver.TimeCycle.
            string timer = Saver.TimeCycle(updateTime - Singleton<Timer>.Instance.GameTime);


            txt_timer.text = "下一次领取：" + timer;
        }
    }

    public void HasVideo()
    {
        // After this, the button opens the offer plane; DoubleGetSign starts the video and
        // VideoBack claims with count 2.
        btn_get.onClick.RemoveAllListeners();                   // 先清除之前的。
        btn_get.onClick.AddListener(delegate { ShowVideoPlane(); });
    }

    public void VideoBack()
    {
        GetSignOk(2);
    }
}
