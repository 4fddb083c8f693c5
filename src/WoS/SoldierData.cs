/*
 * Builds and holds a soldier's combat state. The constructor picks the "Bot" or "Player" DRSoldier
 * table by camp. Player soldiers take attack and HP for the level stored in PlayerData, bots take
 * the base columns, and the other stats come straight from the row. During play it tracks current
 * HP against a total and a set of buff flags. Its methods apply or preview damage and healing,
 * with HP held between 0 and the total.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WoS
{
    public class SoldierData : EntityData
    {
        [SerializeField]
        protected float m_Attack; // 攻击力

        [SerializeField]
        protected float m_Defense; // 防御力

        [SerializeField]
        protected float m_HP; // 血量

        [SerializeField]
        protected float m_AttackRange; // 攻击范围

        [SerializeField]
        protected float m_MoveSpeed; // 移动速度

        [SerializeField]
        protected float m_AttackSpeed; // 攻击速度

        [SerializeField]
        protected float m_ViewAngle; // 视野角度

        [SerializeField]
        protected float m_ViewRange; // 视野范围

        [SerializeField]
        protected CampType m_Camp; // 所属阵营

        [SerializeField]
        private float m_TotalHp; // 在游戏中的总血量(加buff会影响该值)

        /// <summary>
        /// Maps each buff to whether it is active. Turning a buff off sets its entry to false and
        /// leaves it in the map.
        /// </summary>
        [SerializeField]
        private Dictionary<Buff, bool> m_Buff;

        public SoldierData(int entityId, int typeId, CampType camp)
                : base(entityId, typeId)
        {
            m_Camp = camp;

            m_Buff = new Dictionary<Buff, bool>();

            DRSoldier drSoldier;

            if (m_Camp == CampType.Bot)
            {
                var botData = GameEntry.DataTable.GetDataTable<DRSoldier>("Bot");
                drSoldier = botData.GetDataRow(TypeId);

                m_Attack = drSoldier.Attack;
                m_HP = drSoldier.HP;
            }

            else
            {
                var playerData = GameEntry.DataTable.GetDataTable<DRSoldier>("Player");
                drSoldier = playerData.GetDataRow(TypeId);

                // The player's level list is read at TypeId - 2, so type 2 uses entry 0.
                // PlayerData must already be stored in settings under "PlayerData" before a player
                // soldier is built.
                m_Attack = drSoldier.GetAttackValue(GameEntry.Setting.GetObject<PlayerData>("PlayerData").GetSoldierLevel(TypeId - 2));
                m_HP = drSoldier.GetHPValue(GameEntry.Setting.GetObject<PlayerData>("PlayerData").GetSoldierLevel(TypeId - 2));
            }

            if (drSoldier == null)
            {
                return;
            }

            m_Defense = drSoldier.Defense;
            // The total starts equal to the starting HP, so a new soldier's HP ratio is 1.
            m_TotalHp = m_HP;
            m_MoveSpeed = drSoldier.MoveSpeed;
            m_AttackSpeed = drSoldier.AttackSpeed;
            m_ViewAngle = drSoldier.ViewAngle;
            m_ViewRange = drSoldier.ViewRange;
            m_AttackRange = drSoldier.AttackRange;
        }

        public float Attack
        {
            get
            {
                return m_Attack;
            }
        }

        public float Defense
        {
            get
            {
                return m_Defense;
            }
        }

        public float Hp
        {
            get
            {
                return m_HP;
            }
        }

        public float AttackRange
        {
            get
            {
                return m_AttackRange;
            }
        }

        public float MoveSpeed
        {
            get
            {
                return m_MoveSpeed;
            }
        }

        public float AttackSpeed
        {
            get
            {
                return m_AttackSpeed;
            }
        }

        public float ViewAngle
        {
            get
            {
                return m_ViewAngle;
            }
        }

        public float ViewRange
        {
            get
            {
                return m_ViewRange;
            }
        }

        public CampType Camp
        {
            get { return m_Camp; }
        }

        public float TotalHP
        {
            get { return m_TotalHp; }
        }

        /// <summary>
        /// Turns a buff on, adding it to the map the first time it is seen.
        /// </summary>
        public void GetBuff(Buff buff)
        {
            if (m_Buff.ContainsKey(buff))
            {
                m_Buff[buff] = true;
            }
            else
            {
                m_Buff.Add(buff, true);
            }
        }

        /// <summary>
        /// Only turns off a buff that is already in the map; an unknown buff is ignored.
        /// </summary>
        public void LoseBuff(Buff buff)
        {
            Debug.Log("dieeeeeeeeeeeee");

            if (m_Buff.ContainsKey(buff))
            {
                m_Buff[buff] = false;
            }
        }

        /// <summary>
        /// Querying an unknown buff adds it as false, so this lookup also changes the map.
        /// </summary>
        public bool HasBuff(Buff buff)
        {
            if (!m_Buff.ContainsKey(buff))
            {
                m_Buff.Add(buff, false);
            }

            return m_Buff[buff];
        }

        // 获得受到攻击后实际扣血量
        public float GetActualDamge(float value)
        {
            // Previews the loss without changing HP. A non-lethal hit returns value; a lethal one
            // returns the remaining HP, or 0 under Immortal. For example, HP 10 and a hit of 15
            // gives 10.
            if (m_HP - value <= 0)
            {
                if (HasBuff(Buff.Immortal)) return 0;

                return m_HP;
            }

            return value;
        }

        // 受到攻击, 如果血量为0返回true, 否则, 返回false
        public bool TakeDamge(float value)
        {
            // Under Immortal, a hit at least equal to current HP is ignored entirely. For example,
            // HP 10 and a hit of 10 returns false and leaves HP at 10.
            if (HasBuff(Buff.Immortal) && m_HP <= value) return false;

            m_HP -= value;

            // HP is clamped at 0, so a hit of 15 on 10 HP leaves 0 and returns true.
            if (m_HP < 0) m_HP = 0;

            return m_HP <= 0;
        }

        // 获得血量比例
        public float GetHpRatio()
        {
            // If TotalHp is 0, this float division gives NaN or infinity rather than throwing.
            return m_HP / m_TotalHp;
        }

        // 回血
        public void Heal(float value)
        {
            // Healing is capped at the total; for example, HP 8 of 10 healed by 5 ends at 10.
            if (m_HP + value >= m_TotalHp)
            {
                m_HP = m_TotalHp;
                return;
            }

            m_HP += value;
        }
        
        public float GetActualHeal(float value)
        {
            // Previews the gain the same way Heal applies it, without changing HP: HP 8 of 10 with
            // 5 healing returns 2.
            if (m_HP + value >= m_TotalHp) return m_TotalHp - m_HP;

            return value;
        }
    }
}
