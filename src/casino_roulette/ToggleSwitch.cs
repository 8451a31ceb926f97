/*
 * Switch bound to the is_BG_Music_On preference: a press flips the stored state, slides the
 * indicator with a DOTween tween and raises valChange. OnEnable reads the preference into isOn,
 * and Start records the indicator's initial x as the off position and moves the indicator to
 * match.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace casino_roulette
{
    public class ToggleSwitch : MonoBehaviour, IPointerDownHandler
    {
        public delegate void ValueChanged(bool value);
        [SerializeField]
        private bool _isOn;
        public bool isOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
            }
        }

        [SerializeField]
        private RectTransform toogleIndicator;
        [SerializeField]
        private Image background;
        [SerializeField]
        private Color onColor;
        [SerializeField]
        private Color offColor;
        [SerializeField]
        private float tweenTime = 0.25f;
        public float offx;
        public float onx;

        public event ValueChanged valChange;

        // Use this for initialization
        void Start()
        {
            offx = toogleIndicator.anchoredPosition.x;
            // The on position is a fixed 25 on x, whatever the layout.
            onx = 25;
            MoveIndicator(isOn);
        }

        private void OnEnable()
        {
            // A missing key reads as 0 and counts as off. Because isOn is assigned before Toggle,
            // Toggle sees no change and does nothing, so the indicator is not moved here.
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
        /// <summary>
        /// Acts only when val differs from the current state; the preference is written before
        /// MoveIndicator, which reads it back.
        /// </summary>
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
            // Slides to onx only when value is true and the stored preference is 1, otherwise to
            // offx, over tweenTime seconds.
            if (value && PlayerPrefs.GetInt("is_BG_Music_On") == 1)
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
            Toggle(!isOn);
        }
    }
}
