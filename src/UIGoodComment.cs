/*
 * A star-rating popup. Show resets the selection to five lit stars and scales the panel and each
 * star box in. OK with five stars closes the popup and calls Saver.GotoMarket. Any lower rating
 * shows a thank-you tip, stores comment state 3, and closes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UIGoodComment : MonoBehaviour
{
    public GameObject[] tog_types;
    public GameObject[] img_light;
    public GameObject plane;
    public GameObject box;
    private int selectNum;

    public void OnClickOk()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        if (selectNum == 5)
        {
            Hide();
            Saver.GotoMarket();
        }
        else
        {
            GetResAnimArgs gr = new GetResAnimArgs();
            gr.tipsInfo = "感谢您的反馈，我们会更加努力做得更好";
            Singleton<SDKInteractive>.Instance.ShowTipsAnim(gr);
            Saver.SetIsComment(3);
            Hide();
        }
    }
    public void OnClickClose()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }

    void Start()
    {
    }

    public void OnClickStar(int num)
    {
        selectNum = num;
        // Loops over tog_types.Length but indexes img_light, so img_light must be at least as long
        // as tog_types.
        for (int i = 0; i < tog_types.Length; i++)
        {
            img_light[i].SetActive(false);
        }
        // Lights the first num stars. A num larger than img_light's length throws.
        for (int i = 0; i < num; i++)
        {
            img_light[i].SetActive(true);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        selectNum = 5;
        plane.transform.DOScale(Vector2.zero, 0.4f).From().SetEase(Ease.OutBack);
        for (int i = 0; i < tog_types.Length; i++)
        {
            img_light[i].SetActive(true);
        }
        for (int i = 0; i < box.transform.childCount; i++)
        {
            // Child i starts 0.2·i s later, so the boxes pop in one after another.
            box.transform.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f * i);
        }
    }
    public void Hide()
    {
        StartCoroutine(HideAinm(false, 0));
    }
    IEnumerator HideAinm(bool IsGoTo = false, int viewType = 0)
    {
        plane.transform.DOScale(Vector2.zero, 0.2f);
        yield return new WaitForSeconds(0.2f);
        // Restores full scale after the shrink, so the next Show's From() tween runs from zero
        // back to one.
        plane.transform.localScale = Vector3.one;
        gameObject.SetActive(false);
    }
}
