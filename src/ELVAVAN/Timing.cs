/*
 * Runs two independent per-frame countdowns. ActiveInSeconds later activates every object in
 * GameObjectsActiveInSeconds, and DoneInSeconds later invokes OnDoneInSeconds. Each start method
 * sets the time and raises a flag that Update checks, and calling it again restarts from the new
 * value. Both count with Time.deltaTime, so they follow the time scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ELVAVAN
{
    public class Timing : MonoBehaviour
    {
        public List<GameObject> GameObjectsActiveInSeconds;
        public UnityEvent OnDoneInSeconds;

        public bool InstantStart;
        
        private bool activeInSecondsFlag;
        private float activeInSecondsCountDown;

        private bool doneInSecondsFlag;
        private float doneInSecondsCountDown;

        private void Start()
        {
            // A zero countdown still waits for Update, so OnDoneInSeconds fires on the first
            // frame, not inside Start.
            if (InstantStart)
                DoneInSeconds(0);
        }

        public void ActiveInSeconds(float f)
        {
            activeInSecondsCountDown = f;
            activeInSecondsFlag = true;
        }
        public void DoneInSeconds(float f)
        {
            doneInSecondsCountDown = f;
            doneInSecondsFlag = true;
        }

        private void Update()
        {
            CheckActivateInSeconds();
            CheckDoneInSeconds();
        }

        private void CheckActivateInSeconds()
        {
            if (activeInSecondsFlag)
            {
                activeInSecondsCountDown -= Time.deltaTime;

                if (activeInSecondsCountDown <= 0)
                {
                    foreach (var go in GameObjectsActiveInSeconds)
                    {
                        go.SetActive(true);
                    }
                    
                    // Clearing the flag makes each countdown fire only once per start call.
                    activeInSecondsFlag = false;
                }
            }
        }

        private void CheckDoneInSeconds()
        {
            if (doneInSecondsFlag)
            {
                doneInSecondsCountDown -= Time.deltaTime;

                if (doneInSecondsCountDown <= 0)
                {
                    OnDoneInSeconds.Invoke();
                    
                    doneInSecondsFlag = false;
                }
            }
        }
    }
}
