/*
 * A tap-driven on/off switch whose state is mirrored in the PlayerPrefs key is_BG_Music_On.
 * Pointer down calls Toggle, which stores the new state, writes it to PlayerPrefs through
 * ToggleColor, slides the indicator with a DOTween tween and raises valChange. On enable the state
 * is reloaded from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace tp
{
    public class ToggleSwitch : MonoBehaviour, IPointerDownHandler
    {

        [SerializeField]
        private float tweenTime = 0.25f;

        [SerializeField]
        private bool _isOn;

        [SerializeField]
        private RectTransform toogleIndicator;
        [SerializeField]
        private Image background;


        // For Color ---------------------
        [SerializeField]
        private Color onColor;
        [SerializeField]
        private Color offColor;

        public float offx;
        public float onx;


        public bool isOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }
        public delegate void ValueChanged(bool value);
        public event ValueChanged valChange;

        private void Start()
        {
            // The indicator's starting x becomes the off position; the on position is fixed at 25.
            offx = toogleIndicator.anchoredPosition.x;
            onx = 25;
            MoveIndicator(isOn);

        }

        private void OnEnable()
        {
            // GetInt returns 0 for a missing key, so a first run takes the off branch. isOn is
            // assigned before Toggle, so Toggle sees no difference and returns without tweening or
            // raising valChange.
            if (PlayerPrefs.GetInt("is_BG_Music_On") == 1)
            {
                isOn = true;
                Toggle(isOn, true);
            }
            else if (PlayerPrefs.GetInt("is_BG_Music_On") == 0)
            {
                isOn = false;
                Toggle(isOn, true);
            }
        }

        private void Toggle(bool val, bool playSFX = true)
        {
            if (val != isOn)
            {
                _isOn = val;
                ToggleColor(isOn);
                MoveIndicator(isOn);

                if (valChange != null)
                {
                    valChange(isOn);
                }
            }
        }

        public void ToggleColor(bool value)
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("is_BG_Music_On", 1);
            }
            else
            {
                PlayerPrefs.SetInt("is_BG_Music_On", 0);
            }
        }

        public void MoveIndicator(bool value)
        {
            // The indicator moves to onx only when both the argument and the saved pref are on;
            // ToggleColor runs first in Toggle, so the pref already matches the new state.
            if (value == true && (PlayerPrefs.GetInt("is_BG_Music_On") == 1))
            {
                toogleIndicator.DOAnchorPosX(onx, tweenTime);
            }
            else
            {
                toogleIndicator.DOAnchorPosX(offx, tweenTime);
            }

        }


        public void OnPointerDown(PointerEventData eventData)
        {
            Toggle(!isOn, true);
        }


    }
}
