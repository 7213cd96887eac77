// Stand-in for Unity's engine: MonoBehaviour with the messages the engine sends by name, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        /// <summary>
        /// Unity also withholds Start and Update from a behaviour whose enabled is false; this
        /// stub's MonoBehaviour derives from Component and has no enabled flag, so only destruction
        /// or an inactive object stops its messages.
        /// </summary>
        internal bool Running { get { return !destroyed && gameObject.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.done = true;
                return co;
            }
            Engine.coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(c => c.done |= c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, () =>
            {
                if (this != null)
                {
                    Send(methodName);
                }
            });
        }

        internal void Awaken()
        {
            if (awoken)
            {
                return;
            }
            awoken = true;
            Engine.behaviours.Add(this);
            Send("Awake");
        }

        /// <summary>Calls a method of this behaviour by name, private ones and those of base classes included.</summary>
        internal object Send(string methodName, params object[] args)
        {
            MethodInfo m = Find(GetType(), methodName, args.Length);
            if (m == null)
            {
                return null;
            }
            object result = null;
            Engine.Call(() => result = m.Invoke(this, args));
            if (result is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
            return result;
        }

        private static MethodInfo Find(Type type, string methodName, int arity)
        {
            lock (methods)
            {
                if (!methods.TryGetValue((type, methodName + arity), out MethodInfo found))
                {
                    for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                            mi => mi.Name == methodName && mi.GetParameters().Length == arity);
                    }
                    methods[(type, methodName + arity)] = found;
                }
                return found;
            }
        }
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

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine: nested enumerators run as a stack; what each yields decides when it goes on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private float resumeAt;
        private int yieldedIn;
        private object waitingOn;
        internal bool endOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (Engine.frame == yieldedIn && !endOfFrame)
                {
                    return false;
                }
                if (waitingOn is WWW www)
                {
                    return www.isDone;
                }
                if (waitingOn is Coroutine co)
                {
                    return co.done;
                }
                return Time.time >= resumeAt;
            }
        }

        /// <summary>Runs to the next yield; a coroutine that threw ends.</summary>
        internal void MoveNext()
        {
            done = !Engine.Call(Advance) || done;
        }

        private void Advance()
        {
            waitingOn = null;
            endOfFrame = false;
            while (stack.Count > 0)
            {
                if (owner == null)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                yieldedIn = Engine.frame;
                resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
                endOfFrame = current is WaitForEndOfFrame;
                waitingOn = current is WWW || current is Coroutine ? current : null;
                return;
            }
            done = true;
        }
    }
}
