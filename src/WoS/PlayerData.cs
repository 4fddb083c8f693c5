/*
 * Keeps the player's progress: current level, diamond count and an upgrade level for each soldier
 * type. The constructor adds one zero to the upgrade list per row of the "Player" soldier table,
 * so that table must already be loaded. SoldierData then reads an entry at TypeId - 2 to choose
 * attack and HP columns from DRSoldier.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WoS
{
    public class PlayerData
    {
        private int m_CurrentLevel; // 当前关卡
        private int m_Diamond; // 目前拥有钻石数量
        private List<int> m_SoldierLevel; // 角色 (0, 1, 2)分别表示三个角色，值表示解锁程度(0, 1, 2)

        public PlayerData()
        {
            var playerData = GameEntry.DataTable.GetDataTable<DRSoldier>("Player");

            int length = playerData.Count;

            m_SoldierLevel = new List<int>();

            for (int i = 0; i < length; i++)
            {
                m_SoldierLevel.Add(0);
            }

        }

        public int CurrentLevel
        {
            get
            {
                return m_CurrentLevel;
            }
            private set
            {
                m_CurrentLevel = value;
            }
        }

        public int Diamond
        {
            get
            {
                return m_Diamond;
            }
            private set
            {
                m_Diamond = value;
            }
        }

        public List<int> SoldierLevel
        {
            get
            {
                return m_SoldierLevel;
            }
            private set
            {
                m_SoldierLevel = value;
            }
        }

        /// <summary>
        /// Adds count to the balance, so a negative count lowers it; for example, 50 and then -30
        /// leaves 20.
        /// </summary>
        public void UpdateDiamondCount(int count)
        {
            Debug.Log("update:" + count);
            m_Diamond += count;
        }

        /// <summary>
        /// A price equal to the balance counts as affordable; for example, 20 diamonds can pay 20.
        /// </summary>
        public bool CanDiamondAfford(int price)
        {
            return m_Diamond >= price;
        }

        public string GetStringDiamondCount()
        {
            return m_Diamond.ToString();
        }

        public int GetIntDiamondCount()
        {
            return m_Diamond;
        }

        /// <summary>
        /// index must be inside the list built by the constructor, or List throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int GetSoldierLevel(int index)
        {
            return m_SoldierLevel[index];
        }

        public void UpgradeSoldier(int index)
        {
            // Level 2 is the top, matching DRSoldier's columns for levels 0 to 2, so any further
            // upgrade is ignored.
            if (m_SoldierLevel[index] == 2) return;

            m_SoldierLevel[index]++;
        }
        
        public bool IsSoldierOnTopLevel(int index)
        {
            if (m_SoldierLevel[index] == 2) return true;

            return false;
        }
    }
}
