/*
 * Payload-free event; on receiving it GameLogic resets the player side's current and total HP to
 * zero.
 */
using UnityEngine;

namespace WoS
{
    public class ClearLineUpEventArgs : GameFramework.Event.GameEventArgs
    {
        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public static readonly int EventId = typeof(ClearLineUpEventArgs).GetHashCode();

        public override void Clear()
        {

        }

    }
}
