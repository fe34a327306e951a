using UnityEngine;
using System.Collections.Generic;
using NTFrame;

/// <summary>
/// Background music on one AudioSource, one-shot sounds on another, and looping sounds with one
/// AudioSource per key. Clips load from Resources "sound/<name>". Music and sound effects follow
/// the player's settings (PlayerPrefsManager).
/// </summary>
public class MusicManager : SingletonMono<MusicManager>
{
    private AudioSource m_BackSource;
    private AudioSource m_EffectSource;
    private Dictionary<string, AudioSource> m_MutexSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Background music was asked for and not stopped since (it may be held back by the setting).
    /// </summary>
    private bool m_IsBackOn;
    private bool m_IsBackPaused;

    private void Awake()
    {
        m_BackSource = gameObject.AddComponent<AudioSource>();
        m_EffectSource = gameObject.AddComponent<AudioSource>();
    }

    private AudioClip GetClip(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        AudioClip clip;
        if (!m_Clips.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load(StringDefine.AudioPath + name, typeof(AudioClip)) as AudioClip;
            m_Clips[name] = clip;
        }
        return clip;
    }

    /// <summary>
    /// Full volume while music is on, silent while it is off.
    /// </summary>
    public float GetBgMusicYinLiang()
    {
        return PlayerPrefsManager.GetInstance().IsCanPlayBgMusic() ? 1f : 0f;
    }

    /// <summary>
    /// Replaces the background music; while music is off the clip is kept but not played.
    /// </summary>
    public void PlayBacksound(string name, float vol, bool loop = true)
    {
        AudioClip clip = GetClip(name);
        if (clip == null)
        {
            return;
        }
        m_BackSource.Stop();
        m_BackSource.clip = clip;
        m_BackSource.volume = vol;
        m_BackSource.loop = loop;
        m_IsBackOn = true;
        m_IsBackPaused = false;
        if (PlayerPrefsManager.GetInstance().IsCanPlayBgMusic())
        {
            m_BackSource.Play();
        }
    }

    public void StopBacksound()
    {
        m_BackSource.Stop();
        m_IsBackOn = false;
        m_IsBackPaused = false;
    }

    public void PauseBacksound()
    {
        if (m_BackSource.isPlaying)
        {
            m_BackSource.Pause();
            m_IsBackPaused = true;
        }
    }

    /// <summary>
    /// Continues paused music, or starts music that was held back while music was off.
    /// </summary>
    public void ResumeBacksound()
    {
        if (!m_IsBackOn || !PlayerPrefsManager.GetInstance().IsCanPlayBgMusic())
        {
            return;
        }
        if (m_IsBackPaused)
        {
            m_BackSource.UnPause();
            m_IsBackPaused = false;
        }
        else if (!m_BackSource.isPlaying)
        {
            m_BackSource.volume = GetBgMusicYinLiang();
            m_BackSource.Play();
        }
    }

    public void PlaySoundEffect(string name)
    {
        if (!PlayerPrefsManager.GetInstance().OnGetGameYiXiaoState())
        {
            return;
        }
        AudioClip clip = GetClip(name);
        if (clip != null)
        {
            m_EffectSource.PlayOneShot(clip, 1f);
        }
    }

    /// <summary>
    /// Loops the clip under key; a key already playing that clip is left as it is.
    /// </summary>
    public void PlayMutexSoundEffect(string key, string name)
    {
        if (!PlayerPrefsManager.GetInstance().OnGetGameYiXiaoState())
        {
            return;
        }
        AudioClip clip = GetClip(name);
        if (clip == null)
        {
            return;
        }
        AudioSource source;
        if (!m_MutexSources.TryGetValue(key, out source) || source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            m_MutexSources[key] = source;
        }
        if (source.isPlaying && source.clip == clip)
        {
            return;
        }
        source.clip = clip;
        source.loop = true;
        source.Play();
    }

    public void StopMutexSoundEffect(string key)
    {
        AudioSource source;
        if (m_MutexSources.TryGetValue(key, out source) && source != null)
        {
            source.Stop();
        }
    }
}
