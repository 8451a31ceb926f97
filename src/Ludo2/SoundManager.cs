/*
 * Plays the game's background music and one-shot sound effects, and triggers device vibration. The
 * last SoundManager to wake becomes the static instance. Start caches each effect's clip length,
 * and PlaySound uses it to destroy the spawned copy when the clip ends. The music setting from
 * GlobalGameManager gates both background music and effects, while vibration has its own flag.
 */
using UnityEngine;

namespace Ludo2
{
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Awake overwrites this every time, so the most recently woken SoundManager is the one
        /// callers reach.
        /// </summary>
        public static SoundManager instance;

        public AudioSource bgMusic;

        public GameObject[] sounds;
        private float[] soundLength;

        private bool isVibrate;
        void Awake()
        {
            instance = this;
        }
        public void SetVibrate(bool isTrue)
        {
            isVibrate = isTrue;
        }
        // Start is called before the first frame update
        void Start()
        {
            Init();

        }

        void Init()
        {
            // Each prefab in sounds must carry an AudioSource with a clip, because its length is
            // read here and reused for every play.
            soundLength = new float[sounds.Length];
            for (int i = 0; i < sounds.Length; i++)
            {
                soundLength[i] = sounds[i].GetComponent<AudioSource>().clip.length;
            }
            if (!GlobalGameManager.instance.GetSettingsData().isMusicOn)
            {
                bgMusic.Stop();
            }
            PlaybgSound();
        }

        public void PlaySound(Sounds soundName)
        {
            Debug.Log("play sound name = " + soundName.ToString());
            if (GlobalGameManager.instance.GetSettingsData().isMusicOn)
            {
                // The Sounds enum value is used directly as an index into sounds, so the enum
                // order must match the array order.
                int index = (int)soundName;

                GameObject temp = Instantiate(sounds[index], Vector3.zero, Quaternion.identity) as GameObject;
                if (soundName == Sounds.collectbet)
                {
                    temp.GetComponent<AudioSource>().Play();
                }

                // The copy lives exactly one clip length, for example 1.5 seconds for a 1.5-second
                // clip.
                Destroy(temp, soundLength[index]);
            }
            // Vibration runs even when music is off; it is gated only by the flag set through
            // SetVibrate.
            if (soundName == Sounds.Turn || soundName == Sounds.TokenKill || soundName == Sounds.Dice)
            {
                Vibrate();
            }

        }
        public void Vibrate()
        {
            if (!isVibrate)
            {
                return;
            }
            Handheld.Vibrate();
        }
        public void UpdateSounds(bool ingame = false)
        {
            // Passing ingame as true stops the background music even when music is enabled.
            if (GlobalGameManager.instance.GetSettingsData().isMusicOn && !ingame)
            {
                if (!bgMusic.isPlaying)
                {
                    Debug.LogError("bg music should play");
                    bgMusic.Play();
                }
            }
            else
            {
                if (bgMusic.isPlaying)
                {
                    bgMusic.Stop();
                }
            }
        }
        public void StopbgSound()
        {
            if (bgMusic.isPlaying)
            {
                bgMusic.Stop();
            }
        }
        public void PlaybgSound()
        {
            if (GlobalGameManager.instance.GetSettingsData().isMusicOn)
            {
                if (!bgMusic.isPlaying)
                {
                    bgMusic.Play();
                }
            }
        }
    }
}
