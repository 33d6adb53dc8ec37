/*
 * Runs the opening splash: after two real seconds it starts loading scene 1 in the background with
 * activation held back, fades the logo and info text, then hides the splash and shows the start
 * button and logo. OnChangeScene lets the preloaded scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIStart : MonoBehaviour {

    public Text UninstInfo;

    public Image jalvanexLogo;
    float al = 1.0f;
    public GameObject rrglogoBg;
    public GameObject startButton;
    public GameObject img_logo;
    public GameObject starBG;

    AsyncOperation asyncLoad;

    void Start () {

        StartCoroutine(Logo());

	}

    IEnumerator Logo()
    {
        // Realtime waiting ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(2f);
        asyncLoad = SceneManager.LoadSceneAsync(1);
        asyncLoad.allowSceneActivation = false;

        while (al > 0.0f)
        {
            // Alpha falls 1.2 per second, so the fade lasts about 0.83 seconds.
            al -= (Time.deltaTime*1.2f);
            jalvanexLogo.color = new Color(255, 255, 255, al);
            UninstInfo.color = new Color(255, 255, 255, al);
            yield return new WaitForEndOfFrame();
        }


        rrglogoBg.SetActive(false);
        startButton.SetActive(true);
        img_logo.SetActive(true);
    }

    IEnumerator LoadScene()
    {
        asyncLoad = SceneManager.LoadSceneAsync(1);
        asyncLoad.allowSceneActivation = false;
        // While activation is held back, isDone stays false, so this loop runs until activation is
        // allowed.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void GoGuide()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        starBG.SetActive(false);
    }



    public void OnChangeScene()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        // Needs asyncLoad set by Logo, which happens before the start button is shown.
        asyncLoad.allowSceneActivation = true;
    }
}
