/*
 * Runs the end-of-run panel. Show opens it with all four optional buttons hidden and then queries
 * Saver; HasFreeVideo, HasReliveVideo, ShowComment and OpenShare each reveal one button.
 * UpdateScore fills the texts and keeps the best score, and FreeVideoBack pays out the run's gold.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结束与复活窗口
/// </summary>
public class RestartScript : MonoBehaviour
{
    public Text txt_score;
    public Text txt_gold;
    public Text txt_bestScore;
    public image_bestScore img_bestScore;
    public GameObject btn_relive;
    public GameObject btn_free;
    public GameObject btn_comment;
    public GameObject btn_share;

    private int m_gold;
    /// <summary>
    /// Set only by FreeVideoBack and never cleared here, so after one payout HasFreeVideo keeps
    /// btn_free hidden.
    /// </summary>
    private bool m_freePaid;//每局只能领取一次

    public void Show()
    {
        gameObject.SetActive(true);
        btn_relive.SetActive(false);
        btn_free.SetActive(false);
        btn_comment.SetActive(false);
        btn_share.SetActive(false);

        Saver.CheckHasAwardAds("free");
        Saver.CheckHasAwardAds("relive");
        Saver.CheckHasAwardAds("tryout");
        Saver.IsShowComment();
        Saver.SwitchShare();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateScore(int score, int gold)
    {
        m_gold = gold;
        txt_score.text = score.ToString();
        txt_gold.text = gold.ToString();

        // Read before CheckHiScore stores the new best, or the score would be compared with
        // itself. With 40 stored and a score of 55, isBest is set, 55 is stored and 55 is shown.
        bool isBest = score > Constant.GetHiScore();
        Constant.SCORE = score;
        Constant.CheckHiScore();
        if (isBest)
        {
            img_bestScore.doAction();
        }
        txt_bestScore.text = Constant.GetHiScore().ToString();
    }

    public void ShowComment()
    {
        if (!Saver.GetIsComment())
        {
            btn_comment.SetActive(true);
        }
    }

    public void CommentBack()
    {
        Saver.SetIsComment(1);
        btn_comment.SetActive(false);
    }

    public void OpenShare()
    {
        btn_share.SetActive(true);
    }

    public void HasFreeVideo()
    {
        btn_free.SetActive(!m_freePaid);
    }

    public void HasReliveVideo()
    {
        //每局只能复活一次
        if (Saver.GetIsGameContinue())
        {
            btn_relive.SetActive(true);
        }
    }

    public void FreeVideoBack()
    {
        // Passes m_gold, the gold from the last UpdateScore, to UpdateCoins_Anim.
        Singleton<SDKInteractive>.Instance.UpdateCoins_Anim(m_gold);
        m_freePaid = true;
        btn_free.SetActive(false);
    }

    public void OnClickRelive()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.ShowVideo("relive");
    }

    public void OnClickFree()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Saver.ShowVideo("free");
    }
}
