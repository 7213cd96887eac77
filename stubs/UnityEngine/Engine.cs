// Stand-in for the Unity player's frame loop: the host and tests step game time through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(float due, int frame, Action action)> timers = new List<(float, int, Action)>();
        private static readonly List<Func<float, bool>> tickers = new List<Func<float, bool>>();
        private static float fixedTime;
        internal static int frame;

        /// <summary>Every line Debug.Log and Debug.LogError wrote, in order.</summary>
        public static readonly List<string> Logged = new List<string>();

        internal static string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "IdleGame");

        /// <summary>One frame of the given length: Start, FixedUpdate, Update, due callbacks, coroutines and tickers.</summary>
        public static void Step(float seconds)
        {
            frame++;
            float dt = seconds * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && mb.Running)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            for (fixedTime += dt; fixedTime >= 0.02f; fixedTime -= 0.02f)
            {
                Send("FixedUpdate");
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && mb.Running)
                {
                    mb.Send("Update");
                }
            }
            foreach (var timer in timers.Where(t => t.due <= Time.time && t.frame < frame).ToArray())
            {
                timers.Remove(timer);
                Call(timer.action);
            }
            RunCoroutines(false);
            foreach (Func<float, bool> tick in tickers.ToArray())
            {
                bool more = false;
                Call(() => more = tick(dt));
                if (!more)
                {
                    tickers.Remove(tick);
                }
            }
            RunCoroutines(true);
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.endOfFrame == endOfFrame && co.Ready)
                {
                    co.MoveNext();
                }
            }
        }

        /// <summary>Runs game code as the engine does: an exception is logged as an error and the caller goes on; false when it threw.</summary>
        public static bool Call(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
                return false;
            }
        }

        /// <summary>Steps 0.02 s frames until the given game time has passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += 0.02f)
            {
                Step(0.02f);
            }
        }

        /// <summary>Runs the action in a later frame, once the given game time has passed.</summary>
        public static void After(float seconds, Action action)
        {
            timers.Add((Time.time + seconds, frame, action));
        }

        /// <summary>Calls tick with each frame's delta time until it returns false.</summary>
        public static void Every(Func<float, bool> tick)
        {
            tickers.Add(tick);
        }

        /// <summary>What Input.GetMouseButton(0) and Input.mousePosition give.</summary>
        public static void SetMouse(bool down, Vector3 position)
        {
            Input.mouseDown = down;
            Input.mousePosition = position;
        }

        /// <summary>OnApplicationPause(paused) to every behaviour, as the player does when the app goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            Send("OnApplicationPause", paused);
        }

        /// <summary>OnApplicationQuit to every behaviour.</summary>
        public static void Quit()
        {
            Send("OnApplicationQuit");
        }

        /// <summary>A new empty scene at time 0, with PlayerPrefs read from dataPath when given.</summary>
        public static void Reset(string dataPath = null)
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            timers.Clear();
            tickers.Clear();
            Logged.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            fixedTime = 0;
            SetMouse(false, Vector3.zero);
            Resources.assets.Clear();
            if (dataPath != null)
            {
                Engine.dataPath = dataPath;
            }
            PlayerPrefs.Load();
        }

        private static MonoBehaviour[] Live()
        {
            return behaviours.Where(mb => mb != null).ToArray();
        }

        private static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.Running)
                {
                    mb.Send(message, args);
                }
            }
        }

        internal static void Destroyed(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb && behaviours.Remove(mb))
            {
                mb.Send("OnDestroy");
                mb.StopAllCoroutines();
            }
        }

        internal static void StopCoroutinesUnder(GameObject go)
        {
            foreach (Coroutine co in coroutines)
            {
                for (Transform t = co.owner.transform; t != null && !co.done; t = t.parent)
                {
                    co.done = t.gameObject == go;
                }
            }
        }

        /// <summary>A new component of the same type with the serialized (public, non-delegate) fields copied, as Unity copies.</summary>
        internal static object MemberwiseCopy(object o)
        {
            object copy = Activator.CreateInstance(o.GetType(), true);
            for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(copy, f.GetValue(o));
                    }
                }
            }
            return copy;
        }
    }
}
