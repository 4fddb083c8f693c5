/*
 * Spawn data for one slot in a row-and-column layout, holding the soldier data now placed in it
 * and whether it is empty. Row and column are fixed at construction. A new slot starts empty with
 * no soldier, and both of these can be set later.
 */
using UnityEngine;

namespace WoS
{
    public class SlotData : EntityData
    {
        [SerializeField]
        private int m_Row; // 位置布局 行
        public int Row { get { return m_Row; } }

        [SerializeField]
        private int m_Col; // 位置布局 列
        public int Col { get { return m_Col; } }

        [SerializeField]
        private SoldierData m_SoldierData; // 槽位目前装着的角色的数据指针
        public SoldierData SoldierData  { get { return m_SoldierData; }  set { m_SoldierData = value; } }

        [SerializeField]
        private bool m_IsEmpty = true; // 是否为空槽位(为空的槽位主要用于玩家选择上场角色)
        public bool IsEmpty { get { return m_IsEmpty; } set { m_IsEmpty = value; } }

        public SlotData(int entityId, int typeId, int row, int col)
            : base(entityId, typeId)
        {
            m_Row = row;
            m_Col = col;
        }
    }
}
