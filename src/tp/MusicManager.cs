/*
 * Keeps the music, sound and vibration switches as integers in PlayerPrefs and exposes one
 * instance through a static field so other code can read or change them. Because the object is
 * kept across scene loads, the same instance goes on serving after a scene change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class MusicManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the latest instance to wake replaces any earlier one.
        /// </summary>
        public static MusicManager Instance;

        void Awake()
        {
            Instance = this;
            if (IsMusic != 1)
            {
                print("ismusic=" + IsMusic);
            }
            DontDestroyOnLoad(this);
        }
        /// <summary>
        /// Each switch is kept in PlayerPrefs and reads as on (1) until it is first set.
        /// </summary>
        public int IsMusic
        {
            get
            {
                return PlayerPrefs.GetInt("IsMusic", 1);
            }
            set
            {
                PlayerPrefs.SetInt("IsMusic", value);
            }
        
        }
        public int IsSound
        {
            get
            {
                return PlayerPrefs.GetInt("IsSound", 1);
            }
            set
            {
                PlayerPrefs.SetInt("IsSound", value);
            }
        }
        public int IsVibration
        {
            get
            {
                return PlayerPrefs.GetInt("IsVibration", 1);
            }
            set
            {
                PlayerPrefs.SetInt("IsVibration", value);
            }
        }
    }
}
