/*
 * Registers each AudioSource in static tables so any code can play sounds by type. A sound-effect
 * source takes the slot indexed by its E_SoundType, and a music source takes the first free of
 * five music slots. Mute settings are kept in ObscuredPrefs, applied to each new source in Awake,
 * and changed for every registered source at once by the static setters. Each instance can also
 * replay its own clip on a fixed interval through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoundControl : MonoBehaviour
{
    [SerializeField]
    private E_SoundType e_SoundType;

    [SerializeField]
    private AudioSource audioSource;

    /// <summary>
    /// One slot per E_SoundType name; a later source of the same type replaces the earlier one.
    /// </summary>
    private static AudioSource[] audioSources = new AudioSource[System.Enum.GetNames(typeof(E_SoundType)).Length];
    /// <summary>
    /// Fixed at five slots; a sixth music source finds no free slot and is not registered, so
    /// SetMusicMute does not reach it.
    /// </summary>
    private static AudioSource[] musicSources = new AudioSource[5];

    [SerializeField]
    private bool isMusic;

    private float loopInterval;
    private Coroutine loopCoroutine;

    private void Awake()
    {
        if (isMusic)
        {
            audioSource.mute = GetMusicMute();
            SetMusicSources();
        }
        else
        {
            audioSource.mute = GetSoundEffectMute();
            audioSources[(int)e_SoundType] = audioSource;
        }
    }

    private void OnDistroy()
    {
        if (isMusic)
        {
            SetNullMusicSources();
        }
        else
        {
            audioSources[(int)e_SoundType] = null;
        }
    }

    public void SetMusicSources()
    {
        for (int a = 0; a < musicSources.Length; a++)
        {
            // Takes the first empty slot and stops, so each call registers this source only once.
            if (musicSources[a] == null)
            {
                musicSources[a] = audioSource;
                break;
            }
        }
    }

    public void SetNullMusicSources()
    {
        for (int a = 0; a < musicSources.Length; a++)
        {
            if (musicSources[a] == audioSource)
            {
                musicSources[a] = null;
                break;
            }
        }
    }

    public static void PlaySound(E_SoundType _e_SoundType)
    {
        // A type with no registered source is ignored without a log, here and in the other static
        // setters.
        if (audioSources[(int)_e_SoundType] != null)
        {
            audioSources[(int)_e_SoundType].Play();
        }
    }

    public static void StopSound(E_SoundType _e_SoundType)
    {
        if (audioSources[(int)_e_SoundType] != null)
        {
            audioSources[(int)_e_SoundType].Stop();
        }
    }

    public static void SetPitch(E_SoundType _e_SoundType, float _pitch)
    {
        if(audioSources[(int)_e_SoundType] != null)
        {
            audioSources[(int)_e_SoundType].pitch = _pitch;
        }
    }

    public static void SetVolume(E_SoundType _e_SoundType, float _volume)
    {
        if (audioSources[(int)_e_SoundType] != null)
        {
            audioSources[(int)_e_SoundType].volume = _volume;
        }
    }

    public static void SetSoundEffectMute(bool _isMute)
    {
        for (int a = 0; a < audioSources.Length; a++)
        {
            if (audioSources[a] == null)
            {
                continue;
            }
            audioSources[a].mute = _isMute;
        }
        // The setting is saved so that sources waking later start with the same mute state.
        ObscuredPrefs.SetBool("SoundEffectMute", _isMute);
        ObscuredPrefs.Save();
    }

    public static void SetMusicMute(bool _isMute)
    {
        for (int a = 0; a < musicSources.Length; a++)
        {
            if (musicSources[a] == null)
            {
                continue;
            }
            musicSources[a].mute = _isMute;
        }
        ObscuredPrefs.SetBool("MusicMute", _isMute);
        ObscuredPrefs.Save();
    }

    public static bool GetMusicMute()
    {
        return ObscuredPrefs.GetBool("MusicMute", false);
    }

    public static bool GetSoundEffectMute()
    {
        return ObscuredPrefs.GetBool("SoundEffectMute", false);
    }

    public void PlaySound()
    {
        audioSource.Play();
    }

    public void StartLoop(float _interval)
    {
        // The interval is updated even when a loop is already running, and the running loop uses
        // it from its next wait.
        loopInterval = _interval;
        // A running loop is not restarted, so repeated calls never stack coroutines.
        if (loopCoroutine == null)
        {
            loopCoroutine = StartCoroutine(LoopSoundRoutine());
        }
    }

    public IEnumerator LoopSoundRoutine()
    {
        while (true)
        {
            // Plays before waiting, so the first sound is heard at once.
            audioSource.Play();
            yield return new WaitForSeconds(loopInterval);
        }
    }

    public void StopLoop()
    {
        // Without a running loop there is nothing to stop.
        if (loopCoroutine != null)
        {
            StopCoroutine(loopCoroutine);
        }
        loopCoroutine = null;
    }

    /// <summary>
    /// Deactivation stops the loop, so the next StartLoop starts it again.
    /// </summary>
    private void OnDisable()
    {
        loopCoroutine = null;
    }
}
