using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class MusicManager : MonoBehaviour
    {
        public static MusicManager Instance;

        void Awake()
        {
            Instance = this;
            // IsMusic always returns 1, so this print never runs as written.
            if (IsMusic != 1)
            {
                print("ismusic=" + IsMusic);
            }
            // Survives scene loads; a second copy in a later scene would replace Instance.
            DontDestroyOnLoad(this);
        }
        /// <summary>
        /// All three getters return 1 regardless of what was stored; the setters write PlayerPrefs
        /// but nothing here reads them back.
        /// </summary>
        public int IsMusic
        {
            get
            {
                return 1;
            }
            set
            {
                // Stores 0 whatever value is assigned, unlike the other two setters.
                PlayerPrefs.SetInt("IsMusic", 0);
            }
        
        }
        public int IsSound
        {
            get
            {
                return 1;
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
                return 1;
            }
            set
            {
                PlayerPrefs.SetInt("IsVibration", value);
            }
        }
    }
}
