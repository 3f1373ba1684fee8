// Stand-in for Unity's player loop, which the host drives frame by frame: Time, pending Starts,
// Update, coroutines, the tweens' hook, LateUpdate, then the destroy queue and scene loads.
// Unity messages (Awake, OnEnable, Start, Update, ...) are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Seconds of one frame when the host runs frames for a span of time.</summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Runs once a frame after the coroutines; the tween stand-ins hang on it.</summary>
        public static event Action Updating;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static bool inFrame;
        static (int index, AsyncOperation operation)? pendingScene;

        public static void RegisterScene(int index, Action build) => sceneBuilders[index] = build;

        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += FrameTime) Frame(FrameTime);
        }

        public static void Frame(float deltaTime = FrameTime)
        {
            // The host's input belongs to the frame before: what it destroyed goes before any Start.
            DestroyDue();
            inFrame = true;
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (var b in behaviours.ToList().Where(b => !b.destroyed && b.enableCalled && !b.started))
            {
                b.started = true;
                CallMessage(b, "Start");
            }
            foreach (var b in behaviours.ToList().Where(b => !b.destroyed && b.enableCalled && b.started))
                CallMessage(b, "Update");
            foreach (var r in routines.ToList().Where(r => !r.done && r.lastStepFrame < Time.frameCount && r.Ready))
                r.Step();
            routines.RemoveAll(r => r.done);
            Updating?.Invoke();
            foreach (var b in behaviours.ToList().Where(b => !b.destroyed && b.enableCalled && b.started))
                CallMessage(b, "LateUpdate");
            DestroyDue();
            inFrame = false;
            if (pendingScene is var (index, operation))
            {
                pendingScene = null;
                LoadSceneNow(index);
                operation.isDone = true;
            }
        }

        static void DestroyDue()
        {
            foreach (var entry in destroyQueue.Where(e => e.time <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                entry.target.DestroyNow();
            }
        }

        /// <summary>Destroys every object, those kept on load too, and sets the clock back.</summary>
        public static void Reset()
        {
            foreach (var root in GameObject.all.Where(g => g.transform.parent == null).ToList())
                root.DestroyNow();
            GameObject.all.Clear();
            behaviours.Clear();
            routines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            Time.Reset();
        }

        internal static void LoadScene(int index, AsyncOperation operation)
        {
            if (inFrame) pendingScene = (index, operation);
            else
            {
                LoadSceneNow(index);
                operation.isDone = true;
            }
        }

        static void LoadSceneNow(int index)
        {
            foreach (var root in GameObject.all.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                root.DestroyNow();
            destroyQueue.RemoveAll(e => !e.target);
            using (DeferMessages()) sceneBuilders[index]();
        }

        internal static void QueueDestroy(Object target, float delay) => destroyQueue.Add((target, Time.time + delay));

        /// <summary>
        /// While deferred, components get no messages; at the end the deferral's root, or else every
        /// object, is brought up to date.
        /// </summary>
        internal static Deferral DeferMessages()
        {
            deferDepth++;
            return new Deferral();
        }

        internal sealed class Deferral : IDisposable
        {
            internal GameObject root;

            public void Dispose()
            {
                if (--deferDepth > 0) return;
                foreach (var g in root != null ? new[] { root } : GameObject.all.Where(g => g.transform.parent == null).ToArray())
                    SyncTree(g);
            }
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (var g in root.SelfAndDescendants().ToList())
                foreach (var c in g.components.ToList())
                    Sync(c);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable so that the component matches its object's state.</summary>
        internal static void Sync(Component component)
        {
            if (deferDepth > 0 || component.destroyed || !(component is MonoBehaviour b)) return;
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                // Only an awoken behaviour can be enabled, so the loop's list holds the awoken ones.
                b.awoken = true;
                behaviours.Add(b);
                CallMessage(b, "Awake");
            }
            bool shouldBeEnabled = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.awoken;
            if (shouldBeEnabled && !b.enableCalled)
            {
                b.enableCalled = true;
                CallMessage(b, "OnEnable");
            }
            else if (!shouldBeEnabled && b.enableCalled)
            {
                b.enableCalled = false;
                CallMessage(b, "OnDisable");
            }
            if (!b.gameObject.activeInHierarchy) StopRoutines(b, r => true);
        }

        internal static void Remove(MonoBehaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                CallMessage(b, "OnDisable");
            }
            if (b.awoken) CallMessage(b, "OnDestroy");
            StopRoutines(b, r => true);
            behaviours.Remove(b);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return messages[(type, name)] = found;
        }

        static void CallMessage(MonoBehaviour b, string name)
        {
            var method = FindMessage(b.GetType(), name);
            if (method != null && method.GetParameters().Length == 0) Call(b, method, null);
        }

        internal static void Call(MonoBehaviour b, MethodInfo method, object[] args)
        {
            try
            {
                if (method.Invoke(b, args) is IEnumerator routine) StartRoutine(b, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine, methodName);
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner && which(r)))
                r.done = true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // The step is used as given. Unity caps deltaTime at Time.maximumDeltaTime, a third of
            // a second by default, so a long Frame here moves time and deltaTime further than
            // Unity would.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's AsyncOperation also has progress, priority, allowSceneActivation and a completed
        /// event; here isDone is the only member.
        /// </summary>
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        internal int lastStepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }

        internal bool Ready => waitingFor switch
        {
            WaitForSeconds _ => Time.time >= resumeAt,
            WaitForSecondsRealtime _ => Time.unscaledTime >= resumeAt,
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            _ => true
        };

        /// <summary>Runs the routine to its next yield; a yielded routine runs nested, at once.</summary>
        internal void Step()
        {
            lastStepFrame = Time.frameCount;
            while (!done && stack.Count > 0)
            {
                var top = stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                resumeAt = waitingFor switch
                {
                    WaitForSeconds w => Time.time + w.seconds,
                    WaitForSecondsRealtime w => Time.unscaledTime + w.seconds,
                    _ => 0f
                };
                return;
            }
            done = true;
        }
    }
}
