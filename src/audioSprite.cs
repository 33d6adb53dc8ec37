/*
 * Draws three immediate-mode GUI buttons, each 100 by 50 pixels and stacked 60 pixels apart at the
 * screen's left edge, which play, pause and stop the audio_a source.
 */
using UnityEngine;
public class audioSprite : MonoBehaviour
{
    public AudioSource audio_a;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 60, 100, 50), "Play"))
        {
            //按键Play显示的内容
            audio_a.Play();
        }
        if (GUI.Button(new Rect(0, 120, 100, 50), "Pause"))
        {
            //按键Pause显示的内容 
            audio_a.Pause();
        }
        if (GUI.Button(new Rect(0, 180, 100, 50), "Stop"))
        {
            //按键Stop显示的内容
            audio_a.Stop();
        }
    }
}
