/*
 * Game event carrying a single float delta, set once in the constructor; its id comes from the
 * type's hash code and is shared by every instance.
 */
using UnityEngine;

public class CameraMoveEventArgs : GameFramework.Event.GameEventArgs
{
    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public static readonly int EventId = typeof(CameraMoveEventArgs).GetHashCode();
    public float Delta { get; private set; }

    public override void Clear()
    {
       
    }

    public CameraMoveEventArgs(float delta)
    {
        Delta = delta;
    }

}
