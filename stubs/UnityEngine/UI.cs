// Stand-in for Unity's UI widgets, UnityEvent, the EventSystems input interfaces and the navigation agent.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public sealed class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public sealed class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public sealed class Image : MonoBehaviour
    {
        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public sealed class Slider : Selectable
    {
        private float m_Value;

        public float minValue = 0f;
        public float maxValue = 1f;

        public float value
        {
            get { return m_Value; }
            // Clamps only when set; changing minValue or maxValue later leaves the value as is,
            // unlike Unity, which clamps again, and no change event is sent.
            set { m_Value = Math.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight towards its destination on the ground plane, at its speed, until within the stopping
    /// distance, and faces the way it walks.
    /// </summary>
    public sealed class NavMeshAgent : Behaviour, ISimulated
    {
        private Vector3? m_Destination;

        public float speed = 1f;

        public float stoppingDistance { get; set; }

        public bool isStopped { get; set; }

        /// <summary>
        /// Always returns true and moves in a straight line at full speed, unlike Unity, which
        /// returns false off the NavMesh and follows a computed path with acceleration.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            return true;
        }

        void ISimulated.Simulate(float deltaTime)
        {
            if (isStopped || m_Destination == null)
            {
                return;
            }
            Vector3 way = m_Destination.Value - transform.position;
            way.y = 0f;
            float distance = way.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f)
            {
                return;
            }
            transform.position += way.normalized * Math.Min(speed * deltaTime, distance - stoppingDistance);
            transform.rotation = Quaternion.LookRotation(way);
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
    }
}
