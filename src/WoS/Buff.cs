namespace WoS
{
    /// <summary>
    /// buff枚举
    /// </summary>
    public enum Buff
    {
        /// <summary>
        /// Only one buff exists so far.
        /// </summary>
        Immortal,   // 无敌
    }
}
