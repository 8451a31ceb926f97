/*
 * Runs a once-a-second countdown with InvokeRepeating, writes it to timerText as
 * hours:minutes:seconds, and switches the wheel's spin off while counting and on when it ends.
 * StartTimer is the entry point and restarts any countdown already running, so calling it twice
 * never leaves two countdowns ticking.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// Counts down to the next free spin of the fortune wheel and makes the spin available when it
    /// reaches zero.
    /// </summary>
    public class SetTimerForSpinWheel : MonoBehaviour
    {
        public static SetTimerForSpinWheel instance;

        public Text timerText;

        private int remainingSeconds;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The wait is the server's spin timer (GlobalGameManager.TotalSeconds) less the time since
        /// the last spin.
        /// </summary>
        public void AfterGetTimeFromServer()
        {
            // Subtracting the two DateTimes gives a TimeSpan, and the int cast drops the fraction:
            // 90.7 seconds since the last spin becomes 90.
            double secondsSinceLastSpin = (GlobalGameManager.instance.currentSpinDatatime - GlobalGameManager.instance.lastSpinDatatime).TotalSeconds;
            StartTimer(GlobalGameManager.instance.TotalSeconds - (int)secondsSinceLastSpin);
        }

        public void StartTimer(int seconds)
        {
            // Stops the previous countdown first, so the new value replaces it.
            CancelInvoke(nameof(UpdateTimer));
            remainingSeconds = seconds;
            // A wait at or below zero, such as a last spin longer ago than the server's timer,
            // completes at once and shows no digits.
            if (remainingSeconds <= 0)
            {
                OnTimerCompleted();
                return;
            }
            if (FortuneWheelScript.instance != null)
            {
                FortuneWheelScript.instance.ToggleSpinAvailable(false);
            }
            ShowRemainingTime();
            // The first tick comes after one second, because the starting value is already on
            // screen.
            InvokeRepeating(nameof(UpdateTimer), 1f, 1f);
        }

        private void UpdateTimer()
        {
            remainingSeconds--;
            if (remainingSeconds <= 0)
            {
                CancelInvoke(nameof(UpdateTimer));
                OnTimerCompleted();
            }
            else
            {
                ShowRemainingTime();
            }
        }

        private void ShowRemainingTime()
        {
            // For example, 3725 seconds shows as 01:02:05; 100 hours or more prints three hour
            // digits.
            timerText.text = (remainingSeconds / 3600).ToString("00") + ":" + (remainingSeconds % 3600 / 60).ToString("00") + ":" + (remainingSeconds % 60).ToString("00");
        }

        private void OnTimerCompleted()
        {
            remainingSeconds = 0;
            if (FortuneWheelScript.instance != null)
            {
                FortuneWheelScript.instance.ToggleSpinAvailable(true);
            }
            else
            {
                // Only when no wheel is present does the label change to the text below.
                timerText.text = "Spin is available";
            }
        }
    }
}
