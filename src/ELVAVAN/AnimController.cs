/*
 * Drives the Animator on the same object. It can hold the animation at speed 0 until a start delay
 * has counted down or until Play is called. It also forwards parameter changes to the Animator and
 * raises UnityEvents through three relay methods. Awake picks the playing speed and decides
 * whether to pause and whether the countdown starts at once. Update then ticks the countdown, and
 * Play restores the speed when it ends.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ELVAVAN
{
    public class AnimController : MonoBehaviour
    {
        private Animator animController;
        
        [Tooltip("If set to 0, default animSpeed will be used.")]
        public float animSpeed;
        
        [Tooltip("If set to 0, anim starts instantly.")]
        public float firstDelayTime;
        public bool pauseOnStart;
        
        
        private bool hasDelay;
        
        private bool startDelay;

        public UnityEvent OnAnimEnd;
        
        public UnityEvent OnAnimStart;
        public UnityEvent OnHook;
        
        private void Awake()
        {
            animController = GetComponent<Animator>();

            if (animController == null)
            {
                Debug.LogError("There's no attached anim controller!");
                return;
            }
            
            // Captures the Animator's current speed before any Pause, because Pause sets the speed
            // to 0 and Play restores animSpeed.
            if(animSpeed == 0)
                animSpeed = animController.speed;
            
            if (firstDelayTime != 0)
            {
                hasDelay = true;
                Pause();
            }
            
            // With pauseOnStart and a delay, startDelay stays false, so the countdown waits for a
            // Play call. Without pauseOnStart it starts at once: firstDelayTime 1.5 plays after
            // about 1.5 seconds of frames.
            if (pauseOnStart)
            {
                if(firstDelayTime == 0)
                    Pause();
            }
            else
            {
                if(hasDelay)
                    startDelay = true;
            }
        }

        private void Update()
        {
            CheckDelay();
        }
        
        public void AnimEnd()
        {
            OnAnimEnd.Invoke();
        }

        public void AnimStart()
        {
            OnAnimStart.Invoke();
        }

        public void AnimHook()
        {
            OnHook.Invoke();
        }

        private void CheckDelay()
        {
            if (startDelay)
            {
                // Counts down with scaled frame time. A negative firstDelayTime also counts as a
                // delay and ends on the first frame.
                firstDelayTime -= Time.deltaTime;

                if (firstDelayTime <= 0)
                {
                    hasDelay = false;
                    startDelay = false;
                    
                    Play();
                }
            }
        }

        public void SetBoolTrue(string parameter)
        {
            animController.SetBool(parameter, true);
        }
        
        public void SetBoolFalse(string parameter)
        {
            animController.SetBool(parameter, false);
        }

        public void SetInt(string parameter, int val)
        {
            animController.SetInteger(parameter, val);
        }
        
        public void Pause()
        {
            animController.speed = 0f;
        }
        
        public void Play()
        {
            // While a delay is pending, Play only starts the countdown. CheckDelay calls Play
            // again after clearing hasDelay, and that call sets the speed.
            if (!hasDelay)
                animController.speed = animSpeed;
            else
                startDelay = true;
        }

        public void PlayAnim(string animName)
        {
            animController.Play(animName);
        }
    }
}
