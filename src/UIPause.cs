/*
 * A pause panel. Show freezes scaled time and Hide restores it. ControlSound flips the effect
 * setting stored under "EFFECT_ISOPEN" (default 1, on) through Sound.SetEffect and swaps the
 * button sprite to match. Start sets the sprite from the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : MonoBehaviour
{
    public GameObject but_sound;
    public void ControlSound()
    {
        // The click sound plays before the setting flips.
        Singleton<Sound>.Instance.PlayEffect("button");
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

    void Start()
    {
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/sound1", typeof(Sprite)) as Sprite;
        }
        else
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("tex/closeSound1", typeof(Sprite)) as Sprite;
        }
    }

    public void Show()
    {
        // Time.timeScale 0 also stalls every WaitForSeconds coroutine, including Timer's clock.
        Time.timeScale = 0;
        gameObject.SetActive(true);  
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

}
