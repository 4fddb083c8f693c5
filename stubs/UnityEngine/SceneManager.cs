// Stand-in for Unity's scene and player loop: the one world of live objects, and the frame step that the
// host calls (Start, Update, Invoke timers, navigation, animation, rigid bodies and trigger messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Destroys every object and sets the clock back, for a new world.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in Objects.ToArray())
            {
                Object.Destroy(o);
            }
            Invokes.Clear();
            s_Touching.Clear();
            Time.timeScale = 1f;
            Time.s_Time = 0;
        }

        internal static void Forget(Component c)
        {
            if (c is Behaviour b)
            {
                Behaviours.Remove(b);
            }
            if (c is Collider col)
            {
                Colliders.Remove(col);
            }
        }

        /// <summary>
        /// Calls a method by name, public or not, with the value when it takes one. Returns whether it exists.
        /// </summary>
        internal static bool Call(Component target, string methodName, object value)
        {
            Type type = target.GetType();
            if (!s_Methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                s_Methods[(type, methodName)] = method;
            }
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static bool Live(Behaviour b)
        {
            return b != null && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Ends the run: every live behaviour gets OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            foreach (Behaviour b in Behaviours.ToArray())
            {
                Call(b, "OnApplicationQuit", null);
            }
        }

        /// <summary>
        /// Runs one frame of the given length in unscaled seconds.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.s_Time += Time.deltaTime;

            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (Live(b) && !b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (Live(b))
                {
                    Call(b, "Update", null);
                }
            }
            foreach (Invocation i in Invokes.Where(i => i.Time <= Time.time).ToArray())
            {
                Invokes.Remove(i);
                if (i.Target != null)
                {
                    Call(i.Target, i.Method, null);
                }
            }
            foreach (Behaviour b in Behaviours.ToArray())
            {
                if (b is ISimulated s && Live(b))
                {
                    s.Simulate(Time.deltaTime);
                }
            }
            Triggers();
        }

        /// <summary>
        /// Sends OnTriggerEnter on the first frame two boxes overlap, one of them a trigger, OnTriggerStay after, and
        /// OnTriggerExit on the first frame two live boxes no longer overlap.
        /// </summary>
        private static void Triggers()
        {
            Collider[] live = Colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if (!(a.isTrigger || b.isTrigger) || a == null || b == null || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    Send(a, b, s_Touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            }
            foreach ((Collider a, Collider b) in s_Touching.Where(p => !touching.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)))
            {
                Send(a, b, "OnTriggerExit");
            }
            s_Touching = touching;
        }

        /// <summary>
        /// Sends the trigger message to every component of both objects, with the other collider.
        /// </summary>
        private static void Send(Collider a, Collider b, string message)
        {
            foreach (Component c in a.gameObject.m_Components.Concat(b.gameObject.m_Components).ToArray())
            {
                if (c != null)
                {
                    Call(c, message, c.gameObject == a.gameObject ? b : a);
                }
            }
        }
    }

    internal interface ISimulated
    {
        void Simulate(float deltaTime);
    }
}
