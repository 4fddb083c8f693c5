/*
 * Game event carrying one availability flag, fixed at construction; like the other events here,
 * its id is the hash code of the class type.
 */
using UnityEngine;

public class SlotAvailableEventArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(SlotAvailableEventArgs).GetHashCode();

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

    public bool Available { get; private set; }

    public SlotAvailableEventArgs(bool flag)
    {
        Available = flag;
    }


}
