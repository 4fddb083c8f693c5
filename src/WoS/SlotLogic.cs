/*
 * A clickable slot for placing a stickman. A mouse click on an empty slot, while slots are
 * enabled, marks the slot taken and fires AddStickmanEventArgs with the slot's position. ClearSlot
 * frees it again. While shown, the slot listens for SlotAvailableEventArgs, which switch clicking
 * on or off for every shown slot at once.
 */
using UnityEngine;
using UnityGameFramework.Runtime;
using GameFramework;
using GameFramework.Event;
namespace WoS
{
    public class SlotLogic: Entity
    {
        [SerializeField]
        private SlotData m_SlotData;

        private bool m_Available=true;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_SlotData = userData as SlotData;

            GameEntry.Event.Subscribe(SlotAvailableEventArgs.EventId, OnAvailableChange);
        }

        protected override void OnHide(object userData)
        {
            base.OnHide(userData);
            GameEntry.Event.Unsubscribe(SlotAvailableEventArgs.EventId, OnAvailableChange);
        }

        private void OnMouseDown()
        {
            if (!m_Available)//不可再添加小人
                return;

            // Marking the slot taken before firing keeps a second click from adding another
            // stickman to the same slot.
            if (m_SlotData.IsEmpty == true)
            {
                m_SlotData.IsEmpty = false;
                GameEntry.Event.Fire(this,new AddStickmanEventArgs(transform.position));
            }
        }

        public void ClearSlot()
        {
            m_SlotData.IsEmpty = true;
        }

        public void OnAvailableChange(object sender, GameEventArgs e)
        {
            SlotAvailableEventArgs eventArgs = e as SlotAvailableEventArgs;
            m_Available = eventArgs.Available;
        }
    }
}
