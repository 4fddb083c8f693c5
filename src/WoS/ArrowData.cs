/*
 * Holds the spawn data for one arrow: the name of the object it may hit, its flight direction, its
 * speed and the SoldierLogic that fired it. EntityExtension.ShowArrow passes it on as userData,
 * and ArrowLogic reads it back in OnShow and again when the arrow touches something.
 */
using UnityEngine;

namespace WoS
{
    public class ArrowData : EntityData
    {
        [SerializeField]
        private string m_TargetName;

        [SerializeField]
        private Vector3 m_Direction;

        [SerializeField]
        private float m_Speed;

        [SerializeField]
        private SoldierLogic m_SoldierLogic;

        public ArrowData(int entityId, int typeId, string targetName, Vector3 direction, SoldierLogic soldierLogic)
            : base(entityId, typeId)
        {
            // ArrowLogic compares this with the hit collider's GameObject name, so it must match
            // that name exactly.
            TargetName = targetName;
            Direction = direction;
            // Speed is always 3 here; ArrowLogic applies Direction times Speed as one impulse, so
            // a unit-length direction gives an impulse of 3.
            Speed = 3f;
            SoldierLogic = soldierLogic;
        }

        public string TargetName
        {
            get
            {
                return m_TargetName;
            }
            private set
            {
                m_TargetName = value;
            }
        }

        public Vector3 Direction
        {
            get
            {
                return m_Direction;
            }
            private set
            {
                m_Direction = value;
            }
        }

        public float Speed
        {
            get
            {
                return m_Speed;
            }
            private set
            {
                m_Speed = value;
            }
        }

        public SoldierLogic SoldierLogic
        {
            get
            {
                return m_SoldierLogic;
            }
            private set
            {
                m_SoldierLogic = value;
            }
        }
    }
}
