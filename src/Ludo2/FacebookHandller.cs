/*
 * On Awake, it registers itself as the static instance and logs an initialisation message; Login,
 * LogOut and the completion callback have empty bodies.
 */
using UnityEngine;

namespace Ludo2
{
    public class FacebookHandller : MonoBehaviour
    {
        public static FacebookHandller instance;

        private void Awake()
        {
            instance = this;
            Init();
        }

        private void Init()
        {
            Debug.Log("Initialising facebook sdk");
        }

        void OnInitialisationComplete()
        {

        }

        public void Login()
        {

        }

        public void LogOut()
        {
        }

    }
}
