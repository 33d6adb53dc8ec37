using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIGift : MonoBehaviour
{
    public Text texGift;
    public Image imgBtnGift;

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

            string sec = "";

            string min = "";

            if (m_remainSec / 60 < 10)
            {
                min = "0" + (m_remainSec / 60).ToString();
            }
            else
            {
                min = (m_remainSec / 60).ToString();
            }

            string s = "";

            if ((m_remainSec % 60) < 10)
            {
                s = "0" + (m_remainSec % 60).ToString();
            }
            else
            {
                s = (m_remainSec % 60).ToString();
            }

            sec = string.Format("{0} : {1}", min, s);
            texGift.text = sec;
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

            int year = Saver.GetTimer ("D");
            int month = Saver.GetTimer ("H");
            int day = Saver.GetTimer ("M");
            int hour = Saver.GetTimer("S");
            DateTime aDate = System.DateTime.Now;

            int nowY = aDate.Day;
            int nowMon = aDate.Hour;
            int nowD = aDate.Minute;
            int nowH = aDate.Second;

            int minus = nowY - year;
            if (minus < 0) minus += DateTime.DaysInMonth(aDate.AddMonths(-1).Year, aDate.AddMonths(-1).Month);
            int tims = nowMon + minus * 24 - month;
            int counts = nowD + tims * 60 - day;
            int result = nowH - hour + counts * 60;
            RemainSec = GiftNeedMin * 60 - result;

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

        Saver.SetTimer ();

        CancelInvoke ("GiftCountDown");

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
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y + 100, 1).SetEase(Ease.OutQuart).OnComplete(()=>hideTextGift());
        texGift.gameObject.SetActive(true);
        texGift.transform.Find("image_coin").gameObject.SetActive(true);
        texGift.text = "+" + amount;
    }

    private void hideTextGift(){
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y-100, 0);
        texGift.transform.Find("image_coin").gameObject.SetActive(false);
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
        if (m_isGiftAvailable)
        {
            return;
        }
        RemainSec--;
    }
}
