/*
 * Plays looping background music and one-shot effects from two AudioSources on one object, loading
 * clips by name from Resources under Sounds. One PlayerPrefs int, EFFECT_ISOPEN, gates both
 * channels, and only the value 1 (the default) lets sound play. SetEffect writes that flag and
 * immediately stops or restarts the music.
 */
using UnityEngine;

public class Sound : Singleton<Sound>
{
    string ResourceDir = "Sounds";

    AudioSource m_bgSound;
    AudioSource m_effectSound;

    protected override void Awake()
    {
        base.Awake();

        GameCenterManager.GetInstance().Start();

        // 背景
        m_bgSound = gameObject.AddComponent<AudioSource>();
        m_bgSound.playOnAwake = false;
        m_bgSound.loop = true;

        // 特效
        m_effectSound = gameObject.AddComponent<AudioSource>();
    }

    //------------音量接口------------// 
    public float BgVolume
    {
        get { return m_bgSound.volume; }
        set { m_bgSound.volume = value; }
    }

    public float EffectVolume
    {
        get { return m_effectSound.volume; }
        set { m_effectSound.volume = value; }
    }

    //------------播放控制------------// 

    //-------------背景音乐控制------------// 
    public void PlayBg(string audioName)
    {
        string soundName;
        if (m_bgSound.clip == null)
        {
            soundName = "";
        }
        else
        {
            soundName = m_bgSound.clip.name;
        }

        // Skips reloading when the same track is already assigned. StopBg and a muted PlayBg both
        // clear the clip, so a later call reloads the track.
        if (soundName != audioName)// 背景音乐不同时才切换
        {
            var resourcePath = string.IsNullOrEmpty(ResourceDir) ? "" : ResourceDir + "/" + audioName;
            AudioClip audioClip = Resources.Load<AudioClip>(resourcePath);

            if (audioClip != null)
            {
                m_bgSound.clip = audioClip;
                // Any stored value other than 1 counts as muted, and the clip is then dropped
                // rather than kept paused.
                if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
                {
                    m_bgSound.Play();
                }
                else
                {
                    m_bgSound.clip = null;
                }
            }
        }
    }
    public void StopBg()
    {
        m_bgSound.Stop();
        m_bgSound.clip = null;
    }

    //------------音效------------// 
    public void PlayEffect(string audioName) 
    {
        var resourcePath = string.IsNullOrEmpty(ResourceDir) ? "" : ResourceDir + "/" + audioName;
        // The clip is loaded even when muted; only playback is skipped.
        AudioClip audioClip = Resources.Load<AudioClip>(resourcePath);
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            m_effectSound.PlayOneShot(audioClip);
        }
    }

    public void SetEffect(int tag)
    {
        PlayerPrefs.SetInt("EFFECT_ISOPEN",tag);
        if (tag == 0)
        {
            StopBg();
        }
        else
        {
            // With tag 2, the flag stores 2, and PlayBg, which requires exactly 1, clears the clip
            // instead of playing.
            PlayBg("bg_music");
        }
    }
}
