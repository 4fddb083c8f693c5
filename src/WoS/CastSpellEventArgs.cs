/*
 * Event naming a spell type and the point where it was cast; GameLogic keeps only the position's x
 * and z, replaces y with a fixed height, and shows the matching spell entity.
 */
using UnityEngine;

namespace WoS
{
    /// <summary>
    /// 释放技能事件
    /// </summary>
    public class CastSpellEventArgs : GameFramework.Event.GameEventArgs
    {
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public static readonly int EventId = typeof(CastSpellEventArgs).GetHashCode();
        public SpellType SpellType { get; private set; }
        public Vector3 Position { get; private set; }

        public override void Clear()
        {

        }

        public CastSpellEventArgs(SpellType spellType, Vector3 position)
        {
            SpellType = spellType;
            Position = position;
        }

    }
}
