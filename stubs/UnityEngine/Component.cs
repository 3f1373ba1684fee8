// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the component's object, its
// enabled flag with OnEnable/OnDisable, and coroutines run on the player loop.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour behaviour) PlayerLoop.Remove(behaviour);
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                PlayerLoop.Sync(this);
            }
        }

        internal void SetEnabledFlag(bool value) => isEnabled = value;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartRoutine(this, routine, null);

        /// <summary>
        /// Unity's overload also takes an optional argument to pass to the method; this one passes
        /// none.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var method = PlayerLoop.FindMessage(GetType(), methodName);
            return PlayerLoop.StartRoutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) => PlayerLoop.StopRoutines(this, r => r.methodName == methodName);

        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopRoutines(this, r => r.root == routine);

        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopRoutines(this, r => r == routine);
    }
}
