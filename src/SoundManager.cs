using UnityEngine;

/// <summary>
/// Plays the music while the player wants it; the choice is kept.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager>
{
    public AudioSource music;

    public static bool musicOn
    {
        get { return PlayerPrefsX.GetBool("musicOn", true); }
        set
        {
            PlayerPrefsX.SetBool("musicOn", value);
            if (Instance != null)
            {
                Instance.PlayOrStop();
            }
        }
    }

    void Start()
    {
        PlayOrStop();
    }

    void PlayOrStop()
    {
        if (musicOn)
        {
            music.Play();
        }
        else
        {
            music.Stop();
        }
    }
}
