/*
 * Payload-free event; GameLogic reacts to it by re-reading both soldier data nodes and checking
 * whether either side is empty.
 */
using UnityEngine;

public class SoldierNodeChangeEventArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(SoldierNodeChangeEventArgs).GetHashCode();//事件的ID


    public override int Id
    {
        get
        {
            return EventId;
        }
    }


    public override void Clear()
    {
    }

    public SoldierNodeChangeEventArgs()
    {

    }
}
