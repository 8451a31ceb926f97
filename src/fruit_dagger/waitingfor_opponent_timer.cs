/*
 * Counts down from 60 once a second on the timer label, reading the remaining seconds back from
 * the label text. Once the count reaches zero, it calls UiManager's Quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class waitingfor_opponent_timer : MonoBehaviour
    {

        public Text timer;
        public void OnEnable()
        {
            
            timer.text = "60s";
            StartCoroutine(updatetimer());
        }
        public IEnumerator updatetimer()
        {
            yield return new WaitForSeconds(1);
            int time = Convert.ToInt32(timer.text.Replace("s", ""));
            if(time<1)
            {
                UiManager.instance.Quit();
            }
            else
                timer.text = (time - 1) + "s";
            // Each tick starts a fresh coroutine. Disabling the object stops the chain, and
            // OnEnable restarts it from 60.
            StartCoroutine(updatetimer());
        }
    }
}
