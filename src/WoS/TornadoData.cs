/*
 * Spawn data for a tornado spell. Besides SpellData's durations, the constructor fixes an attack
 * of 5, an attack interval of 0.1, an attack range of 0.5, a move speed of 0.02 and a move range
 * of 2. None of these can be changed later, since their setters are private. Center is the only
 * value with a public setter, and it stays at the zero vector until a caller assigns it.
 */
using UnityEngine;

namespace WoS
{
    public class TornadoData : SpellData
    {
        [SerializeField]
        private float m_Attack;

        [SerializeField]
        private float m_MoveSpeed;

        [SerializeField]
        private float m_AttackRange;

        [SerializeField]
        private float m_AttackInterval;

        [SerializeField]
        private float m_MoveRange;

        [SerializeField]
        private Vector3 m_Center;

        public TornadoData(int entityId, int typeId)
            : base(entityId, typeId)
        {
            // These fields are written directly instead of through their private setters; both
            // reach the same fields.
            m_MoveSpeed = 0.02f;
            m_MoveRange = 2f;
            m_AttackRange = 0.5f;
            m_Attack = 5;
            m_AttackInterval = 0.1f;
        }

        public float Attack
        {
            get
            {
                return m_Attack;
            }
            private set
            {
                m_Attack = value;
            }
        }

        public float MoveSpeed
        {
            get
            {
                return m_MoveSpeed;
            }
            private set
            {
                m_MoveSpeed = value;
            }
        }

        public float AttackRange
        {
            get
            {
                return m_AttackRange;
            }
            private set
            {
                m_AttackRange = value;
            }
        }

        public float MoveRange
        {
            get
            {
                return m_MoveRange;
            }
            private set
            {
                m_MoveRange = value;
            }
        }

        public Vector3 Center
        {
            get
            {
                return m_Center;
            }
            set
            {
                m_Center = value;
            }
        }

        public float AttackInterval
        {
            get
            {
                return m_AttackInterval;
            }
            private set
            {
                m_AttackInterval = value;
            }
        }
    }
}
