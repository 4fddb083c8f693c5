// Stand-in for Unity's camera, animator, renderers, particles and the Android bridge. Rendering and the device
// are not rebuilt: the renderers are blank, and the Android activity only logs what it is asked.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera()
        {
            s_Cameras.Add(this);
        }

        public static Camera main { get { return s_Cameras.FirstOrDefault(c => c != null && c.enabled); } }

        /// <summary>
        /// The ray straight down through a point of the 800x600 screen, 100 pixels a unit around the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Ray(new Vector3(p.x + (position.x - 400f) / 100f, p.y, p.z + (position.y - 300f) / 100f), Vector3.down);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip
    {
        public int index;
        public float length = 1f;
        public bool loop;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>
    /// Int and bool parameters, and one clip for each value of the "Index" parameter; a clip's events are sent
    /// to the object by SendMessage as its time passes them.
    /// </summary>
    public sealed class Animator : Behaviour, ISimulated
    {
        public Dictionary<string, int> ints = new Dictionary<string, int>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public AnimationClip[] clips = new AnimationClip[0];
        private AnimationClip m_Clip;
        private float m_Time;

        public int GetInteger(string name) { return ints.GetValueOrDefault(name); }

        public void SetInteger(string name, int value) { ints[name] = value; }

        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }

        public void SetBool(string name, bool value) { bools[name] = value; }

        void ISimulated.Simulate(float deltaTime)
        {
            AnimationClip clip = clips.FirstOrDefault(c => c.index == GetInteger("Index"));
            float from = m_Time;
            if (clip != m_Clip)
            {
                m_Clip = clip;
                m_Time = 0f;
                from = -1f;
            }
            if (clip == null || deltaTime <= 0f && from >= 0f)
            {
                return;
            }
            m_Time += deltaTime;
            if (clip.loop && m_Time >= clip.length)
            {
                Fire(clip, from, clip.length);
                m_Time -= clip.length;
                from = -1f;
            }
            Fire(clip, from, Math.Min(m_Time, clip.length));
        }

        private void Fire(AnimationClip clip, float from, float to)
        {
            foreach (AnimationEvent e in clip.events.Where(e => e.time > from && e.time <= to && (!clip.loop || e.time < clip.length)))
            {
                if (this == null || m_Clip != clip)
                {
                    return;
                }
                gameObject.SendMessage(e.functionName, e.intParameter);
            }
        }
    }

    public sealed class Animation : Behaviour
    {
    }

    public sealed class ParticleSystem : Component
    {
    }

    public class Material : Object
    {
    }

    public sealed class SkinnedMeshRenderer : Behaviour
    {
        public Material material { get; set; }
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className)
        {
            m_ClassName = className;
        }

        /// <summary>
        /// The device is not here: the call is written to the log and nothing answers it.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_ClassName + "." + fieldName);
        }

        public void Dispose()
        {
        }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
