// Stand-in for UnityEngine (Unity's engine API): the player loop on a simulated clock, time and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float StepSeconds = 1f / 60f;

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroys = new List<Object>();

        internal static float time, unscaledTime, fixedTime;
        internal static int frameCount;
        internal static bool inFixedUpdate;

        internal static event Action OnTweenUpdate;

        public static bool HasQuit { get; internal set; }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        /// <summary>
        /// Every frame lasts StepSeconds of unscaled time, whereas Unity's frame length varies; so
        /// Time.deltaTime outside FixedUpdate is always StepSeconds times timeScale, and with
        /// fixedDeltaTime left equal to StepSeconds and timeScale 1, exactly one FixedUpdate runs
        /// per Step.
        /// </summary>
        public static void Step()
        {
            frameCount++;
            unscaledTime += StepSeconds;
            time += StepSeconds * Time.timeScale;
            SceneManager.CompletePending();
            RunStarts();
            inFixedUpdate = true;
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            inFixedUpdate = false;
            Each("Update");
            ResumeCoroutines();
            RunInvokes();
            OnTweenUpdate?.Invoke();
            Each("LateUpdate");
            Renderer.SendBecameInvisible();
            RunDestroys();
        }

        public static void Run(float seconds)
        {
            float end = unscaledTime + seconds - StepSeconds * 0.5f;
            while (unscaledTime < end && !HasQuit)
            {
                Step();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parent == null)
                {
                    go.DestroyNow();
                }
            }
            foreach (ScriptableObject so in scriptableObjects.ToArray())
            {
                so.DestroyNow();
            }
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics2D.touching.Clear();
            SceneManager.ResetScenes();
            time = unscaledTime = fixedTime = 0f;
            frameCount = 0;
            Time.timeScale = 1f;
            HasQuit = false;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && mb.enabledState && !mb.isDestroyed)
                    {
                        mb.started = true;
                        any = true;
                        mb.Send("Start");
                    }
                }
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enabledState && !mb.isDestroyed)
                {
                    mb.Send(message);
                }
            }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.time <= time).ToArray())
            {
                if (invokes.Remove(i) && !i.owner.isDestroyed)
                {
                    Messages.Call(i.owner, Messages.Find(i.owner.GetType(), i.method, 0), null);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj) => destroys.Add(obj);

        static void RunDestroys()
        {
            foreach (Object obj in destroys.ToArray())
            {
                destroys.Remove(obj);
                if (!obj.isDestroyed)
                {
                    obj.DestroyNow();
                }
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                mb.Send("OnApplicationQuit");
            }
            HasQuit = true;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = PlayerLoop.StepSeconds;
        public static float deltaTime => PlayerLoop.inFixedUpdate ? fixedDeltaTime : PlayerLoop.StepSeconds * timeScale;
        public static float unscaledDeltaTime => PlayerLoop.StepSeconds;
        public static float time => PlayerLoop.inFixedUpdate ? PlayerLoop.fixedTime : PlayerLoop.time;
        public static float realtimeSinceStartup => PlayerLoop.unscaledTime;
        public static int frameCount => PlayerLoop.frameCount;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : IEnumerator
    {
        readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public object Current => null;

        public bool MoveNext() => Time.realtimeSinceStartup < until - 1e-5f;

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete() => isDone = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        int waitFrame;
        float waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop() => done = true;

        internal bool Ready()
        {
            switch (waitFor)
            {
                case WaitForSeconds _:
                    return Time.frameCount > waitFrame && Time.time >= waitUntil - 1e-5f;
                case AsyncOperation op:
                    return op.isDone;
                // Any yield value other than WaitForSeconds or AsyncOperation resumes on the next
                // frame, including types that Unity treats specially.
                default:
                    return Time.frameCount > waitFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    return;
                }
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (e.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = e.Current;
                waitFrame = Time.frameCount;
                if (waitFor is WaitForSeconds ws)
                {
                    waitUntil = Time.time + ws.seconds;
                }
                return;
            }
        }
    }
}
