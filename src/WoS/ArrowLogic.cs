/*
 * Flies one arrow entity and removes it. On show it turns the object along the data's direction
 * and launches it with a single impulse. Each update it adds scaled time and hides itself after
 * three seconds. A trigger contact with the object named in the data also hides it and passes the
 * shooter's attack to the hit SoldierLogic.
 */
using UnityEngine;

namespace WoS
{
    public class ArrowLogic : Entity
    {
        [SerializeField]
        private ArrowData m_ArrowData;

        private Rigidbody m_Rigidbody;

        private float timer;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            m_ArrowData = userData as ArrowData;
            m_Rigidbody = GetComponent<Rigidbody>();
            timer = 0;

            // The cast uses "as", so userData that is not an ArrowData gives null, and the next
            // line then throws NullReferenceException.
            transform.forward = m_ArrowData.Direction;
            // Zeroing the velocity first means the launch speed comes only from the impulse, not
            // from motion the body already had.
            m_Rigidbody.velocity = Vector3.zero;
            m_Rigidbody.AddForce(m_ArrowData.Direction * m_ArrowData.Speed, ForceMode.Impulse);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            timer += elapseSeconds;

            if (timer > 3.0f)
            {
                GameEntry.Entity.HideEntity(this);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // Only the object whose name equals TargetName counts; touching anything else lets the
            // arrow keep flying.
            if (other.gameObject.name == m_ArrowData.TargetName)
            {
                GameEntry.Entity.HideEntity(this);

                // Damge deals its hit inside its constructor, so the new object does not need to
                // be kept.
                new Damge(m_ArrowData.SoldierLogic, other.GetComponent<SoldierLogic>());
            }
        }
    }
}
