/*
 * A redeem-code panel. The text is captured when the input field changes focus. OK rejects an
 * empty code and a code equal to the last one submitted, which is kept in PlayerPrefs
 * "TempRedeemCode". Any other code is saved there and passed to Saver.DoRedeemCode. Show clears
 * the field and slides the panel in. Back slides it out and reopens settings.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIRedeemCode : MonoBehaviour
{
    public InputField input;
    public GameObject plane;
    private bool focus;
    private string redeemCode;
    private int[] coinsNum = new int[5] { 3000, 6300, 19800, 39100, 1000 };
    public void OnClickBack()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }
    public void OnClickOk()
    {
        if (redeemCode == null || redeemCode == "")
        {
            GetResAnimArgs gr = new GetResAnimArgs();
            gr.tipsInfo = "输入不能为空";
            Singleton<SDKInteractive>.Instance.ShowTipsAnim(gr);
        }
        else
        {
            // The code is saved before the request is made, so resubmitting the same code is
            // rejected even if that request fails.
            if (PlayerPrefs.GetString("TempRedeemCode") == redeemCode)
            {
                GetResAnimArgs gr = new GetResAnimArgs();
                gr.tipsInfo = "请不要重复输入";
                Singleton<SDKInteractive>.Instance.ShowTipsAnim(gr);
            }
            else
            {
                Debug.Log("redeemCode  :" + redeemCode);
                PlayerPrefs.SetString("TempRedeemCode", redeemCode);
                Saver.DoRedeemCode(redeemCode);
            }
        }
    }

    void Update()
    {
        // Both blocks run on any focus change, so redeemCode takes the field's text whenever focus
        // is gained or lost. Text typed since the last change is picked up only on the next one.
        if (focus != input.isFocused)
        {
            if (!focus)
            {
                redeemCode = input.text;
            }
        }
        if (focus != input.isFocused)
        {
            if (focus)
            {
                redeemCode = input.text;
            }
        }
        focus = input.isFocused;
    }
    public void Show()
    {
        gameObject.SetActive(true);
        // Clearing the field does not clear redeemCode until focus changes again.
        input.text = "";
        plane.transform.localPosition = new Vector3(-1200, 0, 0);
        plane.transform.DOLocalMove(new Vector3(0, 0, 0), 0.4f);
    }
    void Hide()
    {
        StartCoroutine(HideAinm());
    }
    IEnumerator HideAinm()
    {
        plane.transform.DOLocalMove(new Vector3(1200, 0, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
        Singleton<SDKInteractive>.Instance.UISetting.Show();
    }
}
