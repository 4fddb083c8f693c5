/*
 * Game event reporting the end of a round; GameLogic fires it with true when the bot side has no
 * soldier nodes left and with false when the player side has none.
 */
using UnityEngine;


public class GameOverEventArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(GameOverEventArgs).GetHashCode();//事件的ID

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    private bool m_PlayerWin;
    public bool PlayerWin
    {
        get
        {
            return m_PlayerWin;
        }
        private set
        {
            m_PlayerWin = value;
        }
    }
    public GameOverEventArgs(bool playerWin)
    {
        PlayerWin = playerWin;
    }

    public override void Clear()
    {
    }
}
