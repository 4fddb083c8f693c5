/*
 * Soldier states Idle, Run, Attack and Die, numbered 0 to 3.
 */
namespace WoS
{
    /// <summary>
    /// 士兵状态机
    /// </summary>
    public enum SoldierState 
    {
        Idle,
        Run,
        Attack,
        Die,
    }
}
