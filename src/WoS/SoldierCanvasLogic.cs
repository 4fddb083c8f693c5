/*
 * Health bar canvas for one soldier. On show it picks the player or bot slider by the soldier's
 * camp and hides both. It then has the entity manager attach it to its owner soldier, and
 * attaching moves it to the owner's local origin. Each frame it copies the main camera's rotation
 * so the bar faces the screen. The soldier calls UpdateHpSlider after heals and damage to show the
 * chosen slider with the HP ratio.
 */
using UnityEngine;
using UnityGameFramework.Runtime;
using UnityEngine.UI;

namespace WoS
{
    public class SoldierCanvasLogic:Entity
    {
        
        [SerializeField]
        private SoldierCanvasData m_SoldierCanvasData;

        private GameObject m_PlayerSlider;

        private GameObject m_BotSlider;

        private Slider m_Slider;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            m_SoldierCanvasData = userData as SoldierCanvasData;

            m_PlayerSlider = transform.Find("Slider_Player").gameObject;

            m_BotSlider = transform.Find("Slider_Bot").gameObject;

            if(m_SoldierCanvasData.SoldierData.Camp==CampType.Player)
            {
                m_Slider = m_PlayerSlider.GetComponent<Slider>();
            }
            else
            {
                m_Slider = m_BotSlider.GetComponent<Slider>();
            }

            // Both sliders start hidden, so a bar appears only after the first UpdateHpSlider
            // call.
            m_PlayerSlider.SetActive(false);

            m_BotSlider.SetActive(false);

            GameEntry.Entity.AttachEntity(m_SoldierCanvasData.Id, m_SoldierCanvasData.OwnerId);
        }


        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            transform.rotation = Camera.main.transform.rotation;
        }

        protected override void OnAttached(EntityLogic childEntity, Transform parentTransform, object userData)
        {
            base.OnAttached(childEntity, parentTransform, userData);
        }

        protected override void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
        {
            base.OnAttachTo(parentEntity, parentTransform, userData);
            // This replaces the Position set from the canvas data in Entity.OnShow.
            transform.localPosition = Vector3.zero;
        }

        public void UpdateHpSlider()
        {
            // A ratio of exactly 0 hides the bar instead of showing it empty; e.g. a ratio of 0.4
            // shows it with value 0.4.
            if(m_SoldierCanvasData.SoldierData.GetHpRatio()==0)
            {
                m_Slider.gameObject.SetActive(false);
            }
            else
            {
                m_Slider.gameObject.SetActive(true);
                m_Slider.value = m_SoldierCanvasData.SoldierData.GetHpRatio();
            }
        }
    }
}
