/*
 * Shop panel that sells four gem packs at fixed prices. Show pops the panel in and then calls
 * Reset, which refreshes the coin text and wires each buy button to OnClickBuy with its 1-based
 * pack number. OnClickBuy only hands product details to Saver.DoPay, and gems are credited when
 * BuyCoinsCallback receives the pack key. Hide animates out, and then a coroutine deactivates the
 * panel and shows RestartScript.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 商店界面
/// </summary>
public class UIShop : MonoBehaviour
{
    public Text totalCoin;
    public Transform box;//每个盒子
    public Image imgBtnBack;
    public GameObject switchPay;
    public Text txt_AdTip;
    public Button[] buyItems;
    public GameObject firstTips;
    public Text txt_firstTips;

    /// <summary>
    /// Parallel arrays indexed by pack number minus one, so pack 2 gives 6300 gems for a price of
    /// 12.
    /// </summary>
    int[] coinsNum = new int[] { 3000, 6300, 19800, 39100 };
    int[] coinsPrice = new int[] { 6, 12, 36, 68 };

    string productId = "";
    string productName = "";
    string productDesc = "";

    int buyDiamsNum;
    int buyDiamsPrice;
    public void OnClickBuy(int num)
    {
        Singleton<Sound>.Instance.PlayEffect(EnumSound.button.ToString());
        // num must be 1 to 4; any other value throws an index exception here.
        buyDiamsNum = coinsNum[num - 1];
        buyDiamsPrice = coinsPrice[num - 1];
        productId = num.ToString();
        productName = buyDiamsNum + "宝石";
        productDesc = "购买" + buyDiamsNum + "宝石";

        // While Saver.GetFirstPay is true for pack 1, the description advertises the doubled
        // amount that BuyCoinsCallback grants.
        if (num == 1 && Saver.GetFirstPay(num))
        {
            productDesc = "购买" + buyDiamsNum + "宝石赠送" + buyDiamsNum + "宝石";
        }

        #region 支付
        // No gems are credited here; BuyCoinsCallback does that.
        Saver.DoPay(buyDiamsPrice,productId,productName,productDesc);
        #endregion

    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClickHide()
    {
        Singleton<Sound>.Instance.PlayEffect(EnumSound.button.ToString());
        Hide();
    }


    void Reset()
    {
        UpdateCoin();
        if (Application.platform == RuntimePlatform.Android)
        {
            switchPay.SetActive(false);
            Saver.IsShowAdTip();
            Saver.IsCanPay();
        }
        for (int i = 0; i < buyItems.Length; i++)
        {
            // The copy gives each lambda its own pack number; capturing i would give every button
            // the final loop value, which is out of range.
            int num = i + 1;
            // Reset runs on every Show, so old listeners are cleared to avoid firing several
            // purchases per click.
            buyItems[i].onClick.RemoveAllListeners();
            buyItems[i].onClick.AddListener(() =>
            {
                this.OnClickBuy(num);
            });
            #region 首冲
            if (i == 0)
            {

                if (Saver.GetFirstPay(num))
                {
                    this.firstTips.SetActive(true);
                    // Killing the old tween and restoring scale 1 keeps repeated Shows from
                    // stacking pulses; From() then yoyos between 0.8 and 1.
                    this.firstTips.transform.DOKill();
                    this.firstTips.transform.localScale = Vector3.one;
                    this.firstTips.transform.DOScale(0.8f, 0.5f).From().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    txt_firstTips.text = "首冲双倍";
                }
                else
                {
                    this.firstTips.SetActive(false);
                    txt_firstTips.text = "";
                }
            }
            #endregion
        }
    }


    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        //初始化
        for (int i = 0; i < box.transform.childCount; i++)
        {
            box.transform.GetChild(i).localScale = Vector2.one;
        }
        this.imgBtnBack.transform.localScale = Vector2.one;
        gameObject.SetActive(true);

        //内容显示动画
        for (int i = 0; i < box.childCount; i++)
        {
            // From() grows each child from zero to the scale of 1 set above, staggered so child 3
            // starts at 0.3 seconds.
            this.box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).From().SetDelay(0.1f * i).SetEase(Ease.OutBack);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).From().SetEase(Ease.OutBack);

        Reset();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    void Hide()
    {
        float interval = 0;
        //内容隐藏动画
        for (int i = 0; i < box.childCount; i++)
        {
            float s = 0.04f * i;
            // interval sums the delays, so four children give 0+0.04+0.08+0.12=0.24 seconds before
            // the extra 0.2-second wait.
            interval += s;
            this.box.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).SetDelay(s).SetEase(Ease.InBack);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.OutBack);

        StartCoroutine(IEEndHide(interval));
    }
    IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
        Singleton<SDKInteractive>.Instance.RestartScript.Show();
    }
    public void UpdateCoin()
    {
        totalCoin.text = Saver.GetCoin().ToString();
    }

    public void BuyCoinsCallback(string _payKey)
    {
        // _payKey must be the text of 1 to 4; other text throws in Parse or at the array index.
        int key = int.Parse(_payKey);

        buyDiamsNum = coinsNum[key - 1];
        buyDiamsPrice = coinsPrice[key - 1];
        if (key == 1 && Saver.GetFirstPay(key))
        {
            // A first pack-1 purchase grants 3000+3000=6000, then records the bonus with
            // SetFirstPay and hides the tip.
            buyDiamsNum += coinsNum[key - 1];
            Saver.SetFirstPay(key, 1);
            this.firstTips.SetActive(false);
            txt_firstTips.text = "";
        }
        Debug.Log("---------------fahuo  :" + buyDiamsNum);
        Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(buyDiamsNum);

        // The stats call receives the price and pack key, not the gem count.
        Saver.StatisticsPay(buyDiamsPrice, key.ToString(), 1, 0);
    }



    public void PayClose()
    {
        // switchPay doubles as the notice panel for both this message and the ad tip.
        switchPay.SetActive(true);
        txt_AdTip.text = "计费暂时不可用";
    }

    public void ShowAdTip()
    {
        switchPay.SetActive(true);
        txt_AdTip.text = "累计消费六元永久去除广告";
        Debug.Log("-----------ShowAdTip");
    }
}
