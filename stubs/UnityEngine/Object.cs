// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain tree of objects with components, Unity's null for destroyed objects and messages sent by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && !c.m_Destroyed)
            {
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                SceneManager.Forget(c);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Every live component of type T (a class or an interface) on an active object.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : class
        {
            return SceneManager.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_Components).OfType<T>().ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        private bool m_Active = true;

        public GameObject(string name = "GameObject", bool rect = false)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            SceneManager.Objects.Add(this);
        }

        public Transform transform { get; }

        public int layer { get; set; }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            m_Active = value;
        }

        public static GameObject Find(string name)
        {
            return SceneManager.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b)
            {
                SceneManager.Behaviours.Add(b);
            }
            SceneManager.Call(c, "Awake", null);
            return c;
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            m_Components.Add(c);
        }

        public T GetComponent<T>() where T : class
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            return Tree().Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.m_Components).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.m_Children.ToArray())
            {
                foreach (GameObject o in child.gameObject.Tree())
                {
                    yield return o;
                }
            }
        }

        /// <summary>
        /// Calls the method of that name on every component of this object; Unity logs an error when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                received |= SceneManager.Call(c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void DestroyTree()
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (GameObject o in Tree().ToArray())
            {
                o.m_Destroyed = true;
                SceneManager.Objects.Remove(o);
                foreach (Component c in o.m_Components)
                {
                    c.m_Destroyed = true;
                    SceneManager.Forget(c);
                }
            }
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool m_Started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the named method of this behaviour after the delay, in scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            SceneManager.Invokes.Add(new SceneManager.Invocation { Target = this, Method = methodName, Time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            SceneManager.Invokes.RemoveAll(i => i.Target == this && i.Method == methodName);
        }
    }
}
