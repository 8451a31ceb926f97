/*
 * Applies a chosen avatar: avtar copies the clicked Image's sprite into GlobalGameManager's static
 * profile sprite, the menu's profile image and profile_manager, then hides this panel; Awake
 * publishes the instance statically.
 */
using UnityEngine;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class editprofile_manager : MonoBehaviour
    {
        public static editprofile_manager instance;
        private void Awake()
        {
            instance = this;
        }
        // Start is called before the first frame update
        void Start()
        {
        }

        public void avtar(Image profile)
        {

            GlobalGameManager.userProfileSprite = profile.sprite;
            MenuManager.instance.profile.sprite = profile.sprite;
            profile_manager.instance.setprofile(profile.sprite);
            gameObject.SetActive(false);
        }
        void Update()
        {

        }
    }
}
