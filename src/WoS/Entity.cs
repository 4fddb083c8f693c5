/*
 * Base for the game's entities, built on the framework's EntityLogic. On show it takes the
 * EntityData passed as userData and names the object after its framework id. It then copies the
 * data's position and rotation, and its scale unless that is Vector3.one, onto the cached
 * transform. The hide, attach and update hooks pass through to the base, so subclasses can
 * override them and still call base. The exception is hide, which can be suppressed per entity.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// 实体类。
    /// </summary>
    public abstract class Entity : EntityLogic
    {
        /// <summary>
        /// Set from userData in OnShow; it becomes null if that userData is not an EntityData.
        /// </summary>
        [SerializeField]
        private EntityData m_EntityData = null;

        [SerializeField]
        private bool m_HideWhenSceneChange = true;

        public int Id
        {
            get
            {
                return Entity.Id;
            }
        }

        /// <summary>
        /// 获取是否在场景切换时隐藏该实体。
        /// </summary>
        public bool HideWhenSceneChange
        {
            get
            {
                return m_HideWhenSceneChange;
            }
            set
            {
                m_HideWhenSceneChange = value;
            }
        }

        public Animation CachedAnimation
        {
            get;
            private set;
        }

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            // Null when the GameObject has no legacy Animation component.
            CachedAnimation = GetComponent<Animation>();
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            m_EntityData = userData as EntityData;
            // With missing data the method logs and returns before naming or placing the object,
            // so the transform keeps the values it already had.
            if (m_EntityData == null)
            {
                GameFramework.Log.Error("Entity data is invalid.");
                return;
            }

            // Id comes from the framework entity, e.g. id 7 gives the name "[Entity 7]".
            Name = string.Format("[Entity {0}]", Id.ToString());

            CachedTransform.localPosition = m_EntityData.Position;
            CachedTransform.localRotation = m_EntityData.Rotation;

            // Data whose Scale is Vector3.one leaves the transform's existing scale untouched,
            // e.g. a prefab scaled to 2 keeps that scale.
            if (m_EntityData.Scale != Vector3.one)
            {
                CachedTransform.localScale = m_EntityData.Scale;
            }
        }

        protected override void OnHide(object userData)
        {
            // When HideWhenSceneChange is false the base hide logic is not run for this entity at
            // all.
            if (m_HideWhenSceneChange)
            {
                base.OnHide(userData);
            }
        }

        protected override void OnAttached(EntityLogic childEntity, Transform parentTransform, object userData)
        {
            base.OnAttached(childEntity, parentTransform, userData);
        }

        protected override void OnDetached(EntityLogic childEntity, object userData)
        {
            base.OnDetached(childEntity, userData);
        }

        protected override void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
        {
            base.OnAttachTo(parentEntity, parentTransform, userData);
        }

        protected override void OnDetachFrom(EntityLogic parentEntity, object userData)
        {
            base.OnDetachFrom(parentEntity, userData);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }
    }
}
