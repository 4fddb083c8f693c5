/*
 * Shows for three seconds after opening, then opens the title form and closes itself; the delay is
 * a name-based Invoke of GoToTitle.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class InfoForm : UGuiForm
    {
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            Invoke("GoToTitle", 3.0f);
        }

        private void GoToTitle()
        {
            GameEntry.UI.OpenUIForm(UIFormId.TitleForm);
            GameEntry.UI.CloseUIForm(this);
        }
    }
}
