namespace WoS
{
    /// <summary>
    /// 队伍类型
    /// </summary>
    public enum CampType 
    {
        /// <summary>
        /// Two camps only; everything else is an opponent.
        /// </summary>
        Player, // 玩家队伍
        Bot,    // 敌人队伍
    }
}
