using UnityGameFramework.Runtime;

namespace WoS
{
    public static class UIExtension
    {
        /// <summary>
        /// Opens the form whose asset is named after the id, in the Default group.
        /// </summary>
        public static int OpenUIForm(this UIComponent uiComponent, UIFormId uiFormId, object userData = null)
        {
            return uiComponent.OpenUIForm(AssetUtility.GetUIFormAsset(uiFormId.ToString()), "Default", userData);
        }
    }
}
