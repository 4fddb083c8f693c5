// Replacement of the game framework's entities and UI forms (UnityGameFramework.Runtime): views are built at
// once from their assets; entities are destroyed when hidden, forms are kept for reuse.
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework.Event;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class Entity : MonoBehaviour, GameFramework.Entity.IEntity
    {
        internal readonly List<Entity> m_Children = new List<Entity>();
        internal Entity m_Parent;
        internal EntityGroup m_Group;

        public int Id { get; internal set; }

        public object Handle { get { return gameObject; } }

        public EntityLogic Logic { get; internal set; }
    }

    public abstract class EntityLogic : MonoBehaviour
    {
        public Entity Entity { get; private set; }

        public string Name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform CachedTransform { get; private set; }

        protected internal virtual void OnInit(object userData)
        {
            Entity = GetComponent<Entity>();
            CachedTransform = transform;
        }

        protected internal virtual void OnShow(object userData)
        {
        }

        protected internal virtual void OnHide(object userData)
        {
        }

        protected internal virtual void OnAttached(EntityLogic childEntity, Transform parentTransform, object userData)
        {
        }

        protected internal virtual void OnDetached(EntityLogic childEntity, object userData)
        {
        }

        protected internal virtual void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
        {
        }

        protected internal virtual void OnDetachFrom(EntityLogic parentEntity, object userData)
        {
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }
    }

    internal sealed class EntityGroup : GameFramework.Entity.IEntityGroup
    {
        internal readonly List<Entity> m_Entities = new List<Entity>();

        public GameFramework.Entity.IEntity[] GetAllEntities()
        {
            return m_Entities.ToArray();
        }
    }

    public sealed class ShowEntitySuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ShowEntitySuccessEventArgs).GetHashCode();

        public ShowEntitySuccessEventArgs(Type entityLogicType, Entity entity)
        {
            EntityLogicType = entityLogicType;
            Entity = entity;
        }

        public override int Id { get { return EventId; } }

        public Type EntityLogicType { get; }

        public Entity Entity { get; }

        public override void Clear()
        {
        }
    }

    public sealed class EntityComponent : GameFrameworkComponent
    {
        private readonly Dictionary<int, Entity> m_Entities = new Dictionary<int, Entity>();
        private readonly Dictionary<string, EntityGroup> m_Groups = new Dictionary<string, EntityGroup>();

        public bool AddEntityGroup(string entityGroupName)
        {
            m_Groups[entityGroupName] = new EntityGroup();
            return true;
        }

        public GameFramework.Entity.IEntityGroup GetEntityGroup(string entityGroupName)
        {
            return m_Groups.GetValueOrDefault(entityGroupName);
        }

        public Entity GetEntity(int entityId)
        {
            return m_Entities.GetValueOrDefault(entityId);
        }

        /// <summary>
        /// Builds the view, adds the logic, registers the entity in its group, then runs OnInit and OnShow.
        /// </summary>
        public void ShowEntity(int entityId, Type entityLogicType, string entityAssetName, string entityGroupName, object userData)
        {
            // The view is built in this call, before any check, so a repeated entityId or an
            // unknown group throws only after the view exists; the framework loads the asset
            // asynchronously and throws on a repeated id before loading.
            GameObject view = UnityEngine.Resources.Instantiate(entityAssetName);
            Entity entity = view.AddComponent<Entity>();
            entity.Id = entityId;
            entity.m_Group = m_Groups[entityGroupName];
            entity.Logic = (EntityLogic)view.AddComponent(entityLogicType);
            m_Entities.Add(entityId, entity);
            entity.m_Group.m_Entities.Add(entity);
            entity.Logic.OnInit(userData);
            entity.Logic.OnShow(userData);
            GameEntry.GetComponent<EventComponent>().Fire(this, new ShowEntitySuccessEventArgs(entityLogicType, entity));
        }

        public void HideEntity(int entityId)
        {
            HideEntity(GetEntity(entityId));
        }

        /// <summary>
        /// Hides the attached children first, then the entity itself, and destroys its object.
        /// </summary>
        public void HideEntity(Entity entity)
        {
            // An unknown or already hidden entity is ignored here; the framework throws when it
            // cannot find the entity.
            if (entity == null || !m_Entities.Remove(entity.Id))
            {
                return;
            }
            foreach (Entity child in entity.m_Children.ToArray())
            {
                HideEntity(child);
            }
            entity.m_Parent?.m_Children.Remove(entity);
            entity.m_Group.m_Entities.Remove(entity);
            entity.Logic.OnHide(null);
            Destroy(entity.gameObject);
        }

        public void AttachEntity(int childEntityId, int parentEntityId, string parentTransformPath = null, object userData = null)
        {
            AttachEntity(GetEntity(childEntityId), parentEntityId, parentTransformPath, userData);
        }

        public void AttachEntity(Entity childEntity, int parentEntityId, string parentTransformPath = null, object userData = null)
        {
            Entity parent = GetEntity(parentEntityId);
            Transform parentTransform = parentTransformPath == null ? parent.transform : parent.transform.Find(parentTransformPath);
            childEntity.transform.SetParent(parentTransform);
            childEntity.m_Parent = parent;
            parent.m_Children.Add(childEntity);
            childEntity.Logic.OnAttachTo(parent.Logic, parentTransform, userData);
            parent.Logic.OnAttached(childEntity.Logic, parentTransform, userData);
        }

        private void Update()
        {
            foreach (Entity entity in m_Entities.Values.ToArray())
            {
                if (m_Entities.ContainsKey(entity.Id))
                {
                    entity.Logic.OnUpdate(Time.deltaTime, Time.unscaledDeltaTime);
                }
            }
        }
    }

    public sealed class UIForm : MonoBehaviour
    {
        public int SerialId { get; internal set; }

        public UIFormLogic Logic { get; internal set; }
    }

    public abstract class UIFormLogic : MonoBehaviour
    {
        protected internal virtual void OnInit(object userData)
        {
        }

        protected internal virtual void OnOpen(object userData)
        {
        }

        protected internal virtual void OnClose(object userData)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }
    }

    public sealed class OpenUIFormSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(OpenUIFormSuccessEventArgs).GetHashCode();

        public OpenUIFormSuccessEventArgs(UIForm uiForm, object userData)
        {
            UIForm = uiForm;
            UserData = userData;
        }

        public override int Id { get { return EventId; } }

        public UIForm UIForm { get; }

        public object UserData { get; }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// A form is built once per asset and kept: OnInit the first time, then OnOpen and OnResume on each open.
    /// </summary>
    public sealed class UIComponent : GameFrameworkComponent
    {
        private readonly List<string> m_Groups = new List<string>();
        private readonly Dictionary<string, UIForm> m_Forms = new Dictionary<string, UIForm>();
        private int m_Serial;

        public bool AddUIGroup(string uiGroupName)
        {
            m_Groups.Add(uiGroupName);
            return true;
        }

        /// <summary>
        /// The forms that are open now.
        /// </summary>
        public UIForm[] GetAllLoadedUIForms()
        {
            return m_Forms.Values.Where(f => f.gameObject.activeSelf).ToArray();
        }

        public int OpenUIForm(string uiFormAssetName, string uiGroupName, object userData)
        {
            if (!m_Groups.Contains(uiGroupName))
            {
                // A missing group is logged and 0 returned here; the framework throws an exception
                // instead.
                GameFramework.Log.Error("UI group '{0}' is not exist.", uiGroupName);
                return 0;
            }
            if (!m_Forms.TryGetValue(uiFormAssetName, out UIForm form))
            {
                GameObject view = UnityEngine.Resources.Instantiate(uiFormAssetName);
                form = view.AddComponent<UIForm>();
                form.Logic = view.GetComponent<UIFormLogic>();
                m_Forms.Add(uiFormAssetName, form);
                form.Logic.OnInit(userData);
            }
            form.SerialId = ++m_Serial;
            form.gameObject.SetActive(true);
            form.Logic.OnOpen(userData);
            form.Logic.OnResume();
            GameEntry.GetComponent<EventComponent>().Fire(this, new OpenUIFormSuccessEventArgs(form, userData));
            return form.SerialId;
        }

        public void CloseUIForm(UIFormLogic uiForm)
        {
            uiForm.OnClose(null);
            uiForm.gameObject.SetActive(false);
        }

        private void Update()
        {
            foreach (UIForm form in GetAllLoadedUIForms())
            {
                form.Logic.OnUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            }
        }
    }
}
