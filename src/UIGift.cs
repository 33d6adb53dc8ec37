/*
 * Shows a countdown to a free coin gift and hands the gift out. Start calls Reset and runs
 * GiftCountDown once per second, which decrements RemainSec; its setter writes the time as mm : ss
 * and, at zero or below, marks the gift available, which swaps the timer text for the gift button.
 * The IsGiftAvailable getter rebuilds the remaining time from the start stamp kept by Saver.
 * GetGfit restamps the timer, halts the countdown, adds 200 to 299 coins and plays a reward
 * animation whose end restarts the countdown and calls Reset.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIGift : MonoBehaviour
{
    public Text texGift;
    public Image imgBtnGift;

    /// <summary>
    /// Once true it stays true until GetGfit clears it, and both the getter and GiftCountDown
    /// return early on it.
    /// </summary>
    private bool m_isGiftAvailable = false;
    private int m_remainSec = 0;

    private int m_giftNeedMin = 10;

    public GameObject present2;
    int addAmount;

    public int RemainSec
    {
        get
        {
            return m_remainSec;
        }

        set
        {
            m_remainSec = value;

            string text = "";

            string min = "";

            // Minutes and seconds are padded to two digits, so 125 gives "02 : 05"; minutes above
            // 99 print in full.
            if (m_remainSec / 60 < 10)
            {
                min = "0" + (m_remainSec / 60).ToString();
            }
            else
            {
                min = (m_remainSec / 60).ToString();
            }

            string sec = "";

            if ((m_remainSec % 60) < 10)
            {
                sec = "0" + (m_remainSec % 60).ToString();
            }
            else
            {
                sec = (m_remainSec % 60).ToString();
            }

            text = string.Format("{0} : {1}", min, sec);
            texGift.text = text;
            if (m_remainSec <= 0)
            {
                IsGiftAvailable = true;
            }
        }
    }

    public int GiftNeedMin
    {
        get
        {
            return m_giftNeedMin;
        }

        set
        {
            m_giftNeedMin = value;
        }
    }

    public bool IsGiftAvailable
    {
        get
        {

            if (m_isGiftAvailable)
            {
                return true;
            }

            int day = Saver.GetTimer ("D");
            int hour = Saver.GetTimer ("H");
            int minute = Saver.GetTimer ("M");
            int second = Saver.GetTimer("S");
            DateTime aDate = System.DateTime.Now;

            int nowDay = aDate.Day;
            int nowHour = aDate.Hour;
            int nowMinute = aDate.Minute;
            int nowSecond = aDate.Second;

            // Elapsed time uses only day of month, hour, minute and second; when the day number
            // has dropped, the previous month's length is added, so one month boundary is covered.
            // Example: stamp 10:05:00 and now 10:07:30 on the same day give 150 seconds, so with
            // 10 minutes needed RemainSec becomes 450.
            int days = nowDay - day;
            if (days < 0) days += DateTime.DaysInMonth(aDate.AddMonths(-1).Year, aDate.AddMonths(-1).Month);
            int hours = nowHour + days * 24 - hour;
            int minutes = nowMinute + hours * 60 - minute;
            int seconds = nowSecond - second + minutes * 60;
            // Assigning RemainSec also refreshes the text and, at zero or below, sets the flag
            // through the setter, which calls ShowGift.
            RemainSec = GiftNeedMin * 60 - seconds;

            // A remaining time at or above the full wait means no time, or negative time, has
            // passed, as with a clock set back; it is clamped to the full wait and the timer
            // restarted.
            if (RemainSec >= GiftNeedMin * 60) {
                RemainSec = GiftNeedMin * 60;
                Saver.SetTimer ();
            }

            if (m_remainSec <= 0)
            {
                m_isGiftAvailable = true;
                return true;
            }
            else
            { 
                return false; 
            }
        }

        // Setting false only clears the flag; the shown time stays until the next getter read or
        // tick.
        set
        {
            m_isGiftAvailable = value;
            if (m_isGiftAvailable)
            {
                ShowGift();
            }
        }
    }

    private void Reset()
    {
        // Reading IsGiftAvailable here recomputes the remaining time from the saved stamp.
        if (IsGiftAvailable)
        {
            ShowGift();
            imgBtnGift.rectTransform.localScale = Vector2.zero;
            imgBtnGift.rectTransform.DOScale(new Vector2(0.5f, 0.5f), 0.3f).SetEase(Ease.OutBack);
            imgBtnGift.gameObject.SetActive(true);
            texGift.gameObject.SetActive(false);
            present2.SetActive (false);
        }
        else
        {
            imgBtnGift.gameObject.SetActive(false);
            texGift.rectTransform.localScale = Vector2.zero;
            texGift.rectTransform.DOScale(Vector2.one, 0.3f);
            texGift.gameObject.SetActive(true);
            present2.SetActive (true);
        }
    }

    private void ShowGift()
    {
        imgBtnGift.gameObject.SetActive(true);
        present2.SetActive (false);
        texGift.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.InBack);
        imgBtnGift.rectTransform.localScale = Vector2.zero;
        imgBtnGift.rectTransform.DOScale(new Vector2(0.5f, 0.5f), 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);
    }

    public void GetGfit()
    {
        Singleton<Sound>.Instance.PlayEffect("button");

        // The new stamp is saved before the flag is cleared, so the next getter read counts from
        // now; the countdown stays halted until the reward animation ends.
        Saver.SetTimer ();

        CancelInvoke ("GiftCountDown");

        // The integer overload of Random.Range excludes the upper bound, so the gift is 200 to 299
        // coins.
        addAmount=UnityEngine.Random.Range(200,300);
        Singleton<SDKInteractive>.Instance.UpdateUICionsNum(addAmount);

        IsGiftAvailable = false;
        ShowReward(addAmount);
    }

    private void ShowReward(int amount)
    {
        Debug.Log("scale:");
        imgBtnGift.gameObject.SetActive(false);
        texGift.rectTransform.localScale = Vector2.zero;
        texGift.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 0f), 0.5f).SetEase(Ease.OutBack);
        // The text floats up 100 units over one second, and hideTextGift then snaps it back.
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y + 100, 1).SetEase(Ease.OutQuart).OnComplete(hideTextGift);
        texGift.gameObject.SetActive(true);
        texGift.transform.Find("image_coin").gameObject.SetActive(true);
        texGift.text = "+" + amount;
    }

    private void hideTextGift(){
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y-100, 0);
        texGift.transform.Find("image_coin").gameObject.SetActive(false);
        // Restarts the countdown halted in GetGfit; Reset then reads the getter, which recomputes
        // from the new stamp.
        InvokeRepeating("GiftCountDown", 0, 1);
        Reset();
    }

    private void UnRegisterEvents(string eventName)
    {
    }

    void Start()
    {
        Reset();

        InvokeRepeating("GiftCountDown", 0, 1);
    }

    private void GiftCountDown()
    {
        // Ticking stops while the gift waits to be claimed, so RemainSec stays at zero or below.
        if (m_isGiftAvailable)
        {
            return;
        }
        RemainSec--;
    }
}
