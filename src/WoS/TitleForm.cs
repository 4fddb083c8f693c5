/*
 * Title screen form. On init it plays music 30000 and starts an endless pulse on the tip widget. A
 * click closes the form, opens the menu form and spawns a 5×5 grid of slot entities.
 */
using GameFramework.DataTable;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class TitleForm : UGuiForm
    {
        [SerializeField] private Transform m_Tip;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            GameEntry.Sound.PlayMusic(30000);
            UIUtility.WidgetScaleAnimate(m_Tip, 1.1f, 1.1f, 0);
        }

        /// <summary>
        /// 点击开始游戏事件
        /// </summary>
        public void OnClick()
        {
            GameEntry.UI.CloseUIForm(this);
            GameEntry.UI.OpenUIForm(UIFormId.MenuForm);
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    // Slots step 0.6 apart from (-1.5, 0.1, -8.5), so i=4, j=4 lands at (0.9, 0.1,
                    // -6.1), each at 0.05 scale.
                    SlotData data = new SlotData(GameEntry.Entity.GenerateSerialId(), 1, i, j)
                    {
                        Position = new Vector3(-1.5f + 0.6f * i, 0.1f, -8.5f + 0.6f * j),
                        Rotation = Quaternion.Euler(Vector3.zero),
                        Scale = Vector3.one * 0.05f
                    };
                    GameEntry.Entity.ShowSlot(data);
                }
            }
        }
    }
}
