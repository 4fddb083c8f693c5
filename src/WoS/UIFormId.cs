using DG.Tweening.Core.Easing;

namespace WoS
{
    /// <summary>
    /// 界面id
    /// </summary>
    public enum UIFormId
    {
        /// <summary>
        /// Undefined is 0, so an unset id opens nothing.
        /// </summary>
        Undefined,
        MenuForm,       // 主界面
        HUDForm,        // 游戏界面
        TitleForm,      // 标题界面
        InfoForm,       // 资料界面
    }
}
