/*
 * Game event with no payload that only signals a start; its id is the hash code of its own type.
 */
using UnityEngine;

public class GameStartEventArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(GameStartEventArgs).GetHashCode();//事件的ID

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

    public GameStartEventArgs()
    {

    }
}
