// Stand-in for UnityEngine.Animator and its controller asset. The Animator keeps the state it is told
// to play and the parameters it is given, and advances the state's time on the player loop (scaled
// time times speed). Nothing moves by itself: what a clip would do (its animation events, a curve that
// hides the panel) the host attaches to the controller's states as timed actions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's controller is an asset made in the editor; the host builds one here: its states with
    /// their clip lengths, the state entered when the Animator becomes active, and timed actions.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal sealed class State
        {
            public float length;
            public bool loop;
            public readonly List<(float time, Action<Animator> action)> events = new List<(float, Action<Animator>)>();
        }

        internal readonly Dictionary<string, State> states = new Dictionary<string, State>();

        public string defaultState;

        public void AddState(string stateName, float length, bool loop = false)
        {
            states[stateName] = new State { length = length, loop = loop };
            if (defaultState == null) defaultState = stateName;
        }

        /// <summary>Runs the action when the state's time passes the given second (every loop).</summary>
        public void AddEvent(string stateName, float time, Action<Animator> action) => states[stateName].events.Add((time, action));
    }


    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();

        [SerializeField] RuntimeAnimatorController m_Controller;

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string stateName;
        float stateTime;
        bool stateStarted;    // the actions at time 0 have run
        bool wasLive;

        static Animator() => PlayerLoop.Updating += AdvanceAll;

        public Animator() => all.Add(this);

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }

        public float speed { get; set; } = 1f;

        bool Live => !destroyed && gameObject != null && enabled && gameObject.activeInHierarchy;

        RuntimeAnimatorController.State Current =>
            stateName != null && m_Controller != null && m_Controller.states.TryGetValue(stateName, out var s) ? s : null;

        /// <summary>As in Unity, an Animator that becomes active starts over in the default state, parameters reset.</summary>
        void Sync()
        {
            bool live = Live;
            if (live && !wasLive)
            {
                parameters.Clear();
                Enter(m_Controller?.defaultState, 0f);
            }
            wasLive = live;
        }

        void Enter(string name, float time)
        {
            stateName = name;
            stateTime = time;
            stateStarted = false;
        }

        /// <summary>
        /// Without a normalizedTime the state starts from its beginning unless it is already playing,
        /// as in Unity. A controller that lacks the state keeps the current one.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Sync();
            if (!Live)
            {
                Debug.LogWarning("Animator is not playing an AnimatorController");
                return;
            }
            if (m_Controller != null && !m_Controller.states.ContainsKey(stateName))
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName != this.stateName) Enter(stateName, 0f);
            }
            else Enter(stateName, normalizedTime * (m_Controller?.states[stateName].length ?? 0f));
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;



        static void AdvanceAll()
        {
            all.RemoveAll(a => a.destroyed);
            foreach (var animator in all.ToList())
            {
                if (animator.gameObject == null) continue;
                animator.Sync();
                if (animator.Live) animator.Advance(Time.deltaTime * animator.speed);
            }
        }

        /// <summary>Moves the state's time on and runs the actions it passes; one that changes state ends the step.</summary>
        void Advance(float delta)
        {
            var state = Current;
            float from = stateTime, to = stateTime + Math.Max(delta, 0f);
            stateTime = to;
            if (state == null) return;
            bool first = !stateStarted;
            stateStarted = true;
            string playing = stateName;
            var due = new List<(float at, Action<Animator> action)>();
            foreach (var (time, action) in state.events)
            {
                if (!state.loop || state.length <= 0f)
                {
                    if ((time > from || first && time == from) && time <= to) due.Add((time, action));
                    continue;
                }
                for (float cycle = Mathf.FloorToInt(from / state.length) * state.length; cycle + time <= to; cycle += state.length)
                    if (cycle + time > from || first && cycle + time == from) due.Add((cycle + time, action));
            }
            foreach (var (_, action) in due.OrderBy(d => d.at))
            {
                if (stateName != playing || !Live) break;
                action(this);
            }
        }
    }
}
