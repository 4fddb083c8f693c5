namespace WoS
{
    /// <summary>
    /// 游戏物理层
    /// </summary>
    public enum Layer 
    {
        /// <summary>
        /// Must match layer indices set in Unity.
        /// </summary>
        Model = 9,  // 兵模的物理层
        Ground = 10,// 地面的物理层
        Shield = 11, //护盾物理层
    }
}
