/*
 * A component for a UI screen that records which screen it is, as a category plus one enum value
 * per category. Hiding a screen destroys its GameObject rather than deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ludo2
{
    public class ScreenScript : MonoBehaviour
    {
        public ScreenCategory screenCategory;
        public MainMenuScreens mainMenuScreen;
        public InGameScreens inGameScreens;
        public RegistrationScreens registrationScreens;
        /// <summary>
        /// Set and cleared within the same synchronous run of AnimateScreen, so callers of IsHiding
        /// see true only during that run.
        /// </summary>
        private bool isHidingScreen;
        private bool isAnimatingScreen;
        public void ToggleScreen(bool isShow)
        {
            isHidingScreen = false;
            // A coroutine runs up to its first yield immediately, so the hide branch in
            // AnimateScreen has already run when StartCoroutine returns.
            StartCoroutine(AnimateScreen(isShow));

            if (isShow == false)
            {
                // Unity defers Destroy to the end of the frame, so the object stays usable until
                // then.
                DestroyScreen();
            }
        }

        IEnumerator AnimateScreen(bool isShowStartAnimation)
        {
            isAnimatingScreen = true;

            if (isShowStartAnimation == false)
            {
                isHidingScreen = true;
                DestroyScreen();
            }

            isHidingScreen = false;
            isAnimatingScreen = false;

            yield return new WaitForSeconds(0);
        }

        public bool IsHiding()
        {
            return isHidingScreen;
        }

        public void DestroyScreen()
        {
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Returns the enum value that matches screenCategory, boxed as object. An unknown category
        /// logs an error and falls back to the main-menu value.
        /// </summary>
        public object GetScreenType()
        {
            switch (screenCategory)
            {
                case ScreenCategory.MainMenu:
                    return mainMenuScreen;
                case ScreenCategory.InGame:
                    return inGameScreens;
                case ScreenCategory.Registraion:
                    return registrationScreens;
                default:
                    Debug.LogError("Scene Name not found.. ");
                    return mainMenuScreen;

            }
        }

        public bool IsActive()
        {
            // This is false if any parent object is inactive, not just this one.
            return gameObject.activeInHierarchy;
        }
    }
}
