/*
 * Game event carrying one world position set in its constructor, identified by a per-type id taken
 * from the class's hash code.
 */
using UnityEngine;


public class AddStickmanEventArgs : GameFramework.Event.GameEventArgs
{
      public static readonly int EventId = typeof(AddStickmanEventArgs).GetHashCode();//事件的ID

    public override int Id
    {
        get
        {
            return EventId;
        }
    }
    public Vector3 Position { get; private set; }


    public override void Clear()
    {
    }

    public AddStickmanEventArgs(Vector3 pos)
    {
        Position = pos;
    }
}
