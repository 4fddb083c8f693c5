namespace WoS
{
    /// <summary>
    /// 法术类型枚举
    /// </summary>
    public enum SpellType 
    {
        /// <summary>
        /// Summon adds units rather than affecting them.
        /// </summary>
        Heal,   // 治疗
        Tornado,// 龙卷风
        Shield, // 护盾
        Summon, // 召唤
    }
}
