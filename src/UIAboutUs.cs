/*
 * An about panel that slides in from x=-1200 over 0.4 s. Show requests the version and channel
 * names from Saver, and VersionName and ChannelName then write them into the label. Going back
 * slides the panel out to the right over 0.2 s, deactivates it, and reopens the settings panel.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIAboutUs : MonoBehaviour
{
    public GameObject plane;
    public Text txt_versionName;
    private string versionName;

    public void OnClickBack()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        Hide();
    }

    public void OnClickQQChat()
    {
        Saver.SkipQQChat();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Saver.GetVersionName();
        Saver.GetChannelName();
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

    public void VersionName(string version)
    {
        versionName = version;
        txt_versionName.text = "版本号：" + versionName;
    }

    public void ChannelName(string channel)
    {
        // Builds on the version stored by VersionName, so that call must come first for the
        // version to show.
        txt_versionName.text = "版本号：" + versionName + "(" + channel + ")";
    }
}
