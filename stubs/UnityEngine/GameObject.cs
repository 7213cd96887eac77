// Stand-in for Unity's engine: GameObject and Component, a real hierarchy and component model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        private readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>A scene object when live, else an asset (a loaded prefab) that the engine never runs.</summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Reattach(this);
            if (live)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get { return ownTransform; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, which sends OnDisable when an object is deactivated and OnEnable when it
        /// is activated, this stub sends neither: turning off only stops the coroutines under this
        /// object, and turning on only sends Awake to behaviours that have not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            activeSelfValue = value;
            if (value)
            {
                Wake();
            }
            else
            {
                Engine.StopCoroutinesUnder(this);
            }
        }

        /// <summary>Sends Awake once to each behaviour of this tree that is now active.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy || !Engine.objects.Contains(this))
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Awaken();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.Reattach(this);
            if (c is MonoBehaviour mb && activeInHierarchy && Engine.objects.Contains(this))
            {
                mb.Awaken();
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
            Engine.Destroyed(c);
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component c in components.ToArray())
            {
                Engine.Destroyed(c);
            }
            transform.SetParent(null, false);
            Engine.objects.Remove(this);
            destroyed = true;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the named method on every behaviour of this object that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method name that no behaviour has is skipped silently here, whereas Unity's
            // SendMessage, by default, logs an error when there is no receiver.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                mb.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        internal void Reattach(GameObject go)
        {
            owner = go;
            destroyed = false;
            go.components.Add(this);
        }
    }
}
