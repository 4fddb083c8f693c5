using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// 界面基类。
    /// </summary>
    public abstract class UGuiForm : UIFormLogic
    {
        /// <summary>
        /// Closes this form; it is kept for the next open.
        /// </summary>
        public void Close()
        {
            GameEntry.UI.CloseUIForm(this);
        }
    }
}
