using UnityEngine;

/// <summary>
/// Persistent singleton in the lobby scene: the background music and the one-shot sounds of the
/// lobby and the bet games. The music follows settings[Music], the one-shots settings[Sound] and
/// the vibration settings[Vibration] of GlobalGameManager's SettingsData.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource bgMusic;
    public AudioSource soundEffects;

    public AudioClip clickSound;
    public AudioClip cardMoveSound;
    public AudioClip chipSound;
    public AudioClip startBettingSound;
    public AudioClip stopBettingSound;
    public AudioClip dragonSound;
    public AudioClip tigerSound;
    public AudioClip dragonTextSound;
    public AudioClip tigerTextSound;
    public AudioClip diceRollSound;
    public AudioClip carRouletteSound;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Plays the music when asked to and the music setting is on; otherwise stops it.
    /// </summary>
    public void ToggleBgMusic(bool isPlay)
    {
        if (isPlay && IsSettingOn(SettingsType.Music))
        {
            if (!bgMusic.isPlaying)
            {
                bgMusic.loop = true;
                bgMusic.Play();
            }
        }
        else
        {
            bgMusic.Stop();
        }
    }

    public void PlayClickSound()
    {
        PlaySound(clickSound);
    }

    public void PlayCardMoveSound()
    {
        PlaySound(cardMoveSound);
    }

    public void PlaychipSound()
    {
        PlaySound(chipSound);
    }

    public void Play_startbetting_TXT_Sound()
    {
        PlaySound(startBettingSound);
    }

    public void Play_stopbetting_TXT_Sound()
    {
        PlaySound(stopBettingSound);
    }

    public void PlayDragonSound()
    {
        PlaySound(dragonSound);
    }

    public void PlayTigerSound()
    {
        PlaySound(tigerSound);
    }

    public void Play_dragon_TXT_Sound()
    {
        PlaySound(dragonTextSound);
    }

    public void Play_tiger_TXT_Sound()
    {
        PlaySound(tigerTextSound);
    }

    public void playdice_rollsound()
    {
        PlaySound(diceRollSound);
    }

    public void Playcar_roulette_Sound()
    {
        PlaySound(carRouletteSound);
    }

    public void Vibrate()
    {
        if (IsSettingOn(SettingsType.Vibration))
        {
            Handheld.Vibrate();
        }
    }

    void PlaySound(AudioClip clip)
    {
        if (clip != null && IsSettingOn(SettingsType.Sound))
        {
            soundEffects.PlayOneShot(clip);
        }
    }

    bool IsSettingOn(SettingsType settingsType)
    {
        return GlobalGameManager.instance.GetSettingsData().settings[(int)settingsType];
    }
}
