/*
 * Settings panel that opens with a scale-in tween, toggles sound effects, shares, and routes to
 * the redeem-code or about-us panels. Show activates the object, pops the plane in from zero and
 * calls Loading, which sets the sound icon from the saved "EFFECT_ISOPEN" value (default 1,
 * meaning on). Closing and navigating both go through the HideAinm coroutine: it shrinks the plane
 * over 0.2s, restores its scale, deactivates the panel, then opens the next panel chosen by
 * viewType. On Android the about-us button is hidden in Loading; OpenAboutUs turns it back on.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UISetting : MonoBehaviour
{
    public GameObject aboutUsBtn;
    public GameObject plane;
    public GameObject but_sound;
    public GameObject but_share;

    public UIRedeemCode UIRedeemCode;
    public UIAboutUs UIAboutUs;

    public void OnClickBack()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }

    public void OnClickSound()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        // Branches on the state before the toggle, so the icon set here matches the new state: on
        // becomes closeSound1, off becomes sound1.
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            Singleton<Sound>.Instance.SetEffect(0);
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/closeSound1", typeof(Sprite)) as Sprite;
        }
        else
        {
            Singleton<Sound>.Instance.SetEffect(1);
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/sound1", typeof(Sprite)) as Sprite;
        }
    }

    public void OnClickShare()
    {
        Debug.Log("-----share");
        Saver.Share("小动物大逃亡");
        // From() starts the button at 1.2 scale and eases it back to its current scale after 0.1s,
        // giving a pulse on tap.
        but_share.transform.DOScale(new Vector3(1.2f, 1.2f, 0), 0.3f).From().SetEase(Ease.OutBack).SetDelay(0.1f);
    }

    public void OnClickRedeemCode()
    {
        // viewType 1 makes HideAinm open the redeem-code panel once the close animation ends; 2
        // opens about-us.
        StartCoroutine(HideAinm(true, 1));
    }

    public void OnClickAboutUs()
    {
        StartCoroutine(HideAinm(true, 2));
    }

    void Loading()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            aboutUsBtn.SetActive(false);
            Saver.SwitchAboutUs();
        }

        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/sound1", typeof(Sprite)) as Sprite;
            // A zero-duration tween that puts the icon back at scale 1.
            but_sound.transform.DOScale(1, 0);
        }
        else
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/closeSound1", typeof(Sprite)) as Sprite;
            but_sound.transform.DOScale(1, 0);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // From() grows the plane from zero to its current scale, which HideAinm resets to one so
        // each open ends full size.
        plane.transform.DOScale(Vector2.zero, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.1f);
        Loading();
    }

    void Hide()
    {
        StartCoroutine(HideAinm());
    }

    IEnumerator HideAinm(bool IsGoTo = false, int viewType = 0)
    {
        plane.transform.DOScale(Vector2.zero, 0.2f);
        yield return new WaitForSeconds(0.2f);
        // Restored after shrinking so the next Show's From() tween has a full-size target.
        plane.transform.localScale = Vector3.one;
        gameObject.SetActive(false);
        // No yield follows the deactivation, so the chosen panel opens in the same step; viewType
        // 0 or any other value only closes.
        if (IsGoTo)
        {
            switch (viewType)
            {
                case 1:
                    {
                        Singleton<Sound>.Instance.PlayEffect("button");
                        UIRedeemCode.Show();
                    }
                    break;

                case 2:
                    {
                        Singleton<Sound>.Instance.PlayEffect("button");
                        UIAboutUs.Show();
                    }
                    break;

                default:
                    break;
            }
        }
    }

    public void OpenAboutUs()
    {
        Debug.Log("------------ES_OpenAboutUs  :");
        aboutUsBtn.SetActive(true);
    }

}
