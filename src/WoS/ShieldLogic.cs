using UnityEngine;


namespace WoS
{
    /// <summary>
    /// While the particles show, player soldiers in the trigger are made immortal; after that, or
    /// when they leave it, the same trigger removes the buff.
    /// </summary>
    public class ShieldLogic:SpellLogic
    {
        [SerializeField]
        private ShieldData m_ShieldData;

        private bool m_Available;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_ShieldData = userData as ShieldData;
            m_Available = true;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }

        private void OnTriggerStay(Collider other)
        {
            // Bot soldiers on the Model layer are also passed in, but SoldierLogic ignores buffs for
            // the Bot camp.
            if (other.gameObject.layer == (int)Layer.Model)
            {
                if (m_Available)
                    other.gameObject.GetComponent<SoldierLogic>().GetBuff(Buff.Immortal);
                else
                    other.gameObject.GetComponent<SoldierLogic>().LoseBuff(Buff.Immortal);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            // A player soldier that walks out of the shield loses the buff at once.
            if (other.gameObject.layer == (int)Layer.Model)
            {
                other.gameObject.GetComponent<SoldierLogic>().LoseBuff(Buff.Immortal);
            }
        }

        protected override void OnHideParticle()
        {
            base.OnHideParticle();
            m_Available = false;
        }
    }
}
