/*
 * Holds four assignable screen objects and exposes the most recently awakened controller through a
 * static field.
 */
using UnityEngine;
using UnityEngine.UI;
namespace fruit_dagger
{
    public class Mainmenucontroller : MonoBehaviour
    {
        public GameObject Splashscreen, Loginscreen, registerhscreen, mainmenuscreen;
        public static Mainmenucontroller instance;
        void Awake()
        {
            // Each Awake overwrites this, so with several controllers the last to wake wins.
            instance = this;
        }
    }
}
