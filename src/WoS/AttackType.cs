namespace WoS
{
    /// <summary>
    /// 攻击类型
    /// </summary>
    public enum AttackType
    {
        /// <summary>
        /// Explicit values fix what gets stored.
        /// </summary>
        Melee = 0,  // 近战
        Range = 1,  // 远程
    }
}
