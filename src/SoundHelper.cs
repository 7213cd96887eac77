using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds from Resources/Sound through two AudioSources, one for the background
/// music and one for the other sounds. The settings' prefs decide: "SoundSwitch" / "MusicSwitch"
/// missing or 0 is on, anything else off.
/// </summary>
public class SoundHelper : MonoSingleton<SoundHelper>
{
    public enum SoundType
    {
        Back = 0,
        Player = 1,
        Other = 2
    }

    public static SoundHelper Self
    {
        get { return Instance; }
    }

    private AudioSource backSource;
    private AudioSource otherSource;
    private bool soundOn;
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        backSource = gameObject.AddComponent<AudioSource>();
        otherSource = gameObject.AddComponent<AudioSource>();
        backSource.clip = GetClip("bgm");
        backSource.loop = true;
        soundOn = !PlayerPrefs.HasKey("SoundSwitch") || PlayerPrefs.GetInt("SoundSwitch") == 0;
    }

    private AudioClip GetClip(string name)
    {
        if (!clips.ContainsKey(name))
        {
            clips[name] = Resources.Load<AudioClip>("Sound/" + name);
        }
        return clips[name];
    }

    public void PlaySound(string name, int type = 2, float volume = 1f)
    {
        AudioClip clip = GetClip(name);
        if (soundOn && clip != null)
        {
            otherSource.PlayOneShot(clip, volume);
        }
    }

    /// <summary>
    /// Starts or stops the background music.
    /// </summary>
    public void SetBackSound(bool on)
    {
        if (on)
        {
            backSource.Play();
        }
        else
        {
            backSource.Stop();
        }
    }

    /// <summary>
    /// Turns the other sounds on or off.
    /// </summary>
    public void SetPlayerAndOtherSound(bool on)
    {
        soundOn = on;
    }
}
