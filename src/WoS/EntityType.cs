namespace WoS
{
    /// <summary>
    /// 游戏实体类型
    /// </summary>
    public enum EntityType 
    {
        /// <summary>
        /// Units split by camp, spells apart.
        /// </summary>
        PlayerUnit,     // 玩家陆军单位
        BotUnit,        // 敌人陆军单位
        Spell,          // 法术
    }
}
