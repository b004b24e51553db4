using System;
using UnityEngine;

/// <summary>
/// Plays the clips of GameManager.AudioClipArray by name: one looping music source and one for
/// effects (GameManager.StartMusic/StartBGM already check the sound and music switches).
/// </summary>
public class AudioManager : MonoBehaviour
{
    AudioSource bgmSource;
    AudioSource effectSource;

    void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    AudioClip Clip(string clipName)
    {
        return Array.Find(GameManager.Instance_.AudioClipArray, c => c != null && c.name == clipName);
    }

    public void BGMPlay(string clipName)
    {
        bgmSource.clip = Clip(clipName);
        bgmSource.Play();
        Debug.Log("[Audio] BGM " + clipName);
    }

    public void PlayEffect(string clipName)
    {
        effectSource.clip = Clip(clipName);
        effectSource.Play();
        Debug.Log("[Audio] effect " + clipName);
    }

    public void StopBGMPlay()
    {
        bgmSource.Stop();
        Debug.Log("[Audio] BGM stopped");
    }
}
