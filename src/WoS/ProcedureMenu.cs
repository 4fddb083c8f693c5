/*
 * Runs the menu state: on entry it listens for the game-start event and opens a form, and each
 * update ticks MenuLogic and, once the event has set the flag, switches to ProcedureMain. The
 * instance lives across entries, so m_FirstEntry holds from one visit to the next.
 */
using GameFramework.Event;
using GameFramework.Procedure;
using ProcedureOwner = GameFramework.Fsm.IFsm<GameFramework.Procedure.IProcedureManager>;

namespace WoS
{
    /// <summary>
    /// 菜单流程。The first entry opens the splash, which leads to the title; later entries, back from a battle,
    /// open the menu and lay its slots. A game start moves on to ProcedureMain.
    /// </summary>
    public class ProcedureMenu : ProcedureBase
    {
        private MenuLogic m_MenuLogic;
        private bool m_FirstEntry = true;
        private bool m_StartGame;

        protected override void OnInit(ProcedureOwner procedureOwner)
        {
            base.OnInit(procedureOwner);
            m_MenuLogic = new MenuLogic();
        }

        protected override void OnEnter(ProcedureOwner procedureOwner)
        {
            base.OnEnter(procedureOwner);
            // Cleared on each entry so a start from the last visit does not carry into this one.
            m_StartGame = false;
            GameEntry.Event.Subscribe(GameStartEventArgs.EventId, OnGameStart);

            if (m_FirstEntry)
            {
                m_FirstEntry = false;
                // The first entry opens only InfoForm, with no user data, and skips
                // MenuLogic.Initialize.
                GameEntry.UI.OpenUIForm(UIFormId.InfoForm);
                return;
            }

            GameEntry.UI.OpenUIForm(UIFormId.MenuForm, this);
            m_MenuLogic.Initialize();
        }

        protected override void OnUpdate(ProcedureOwner procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            m_MenuLogic.Update(elapseSeconds, realElapseSeconds);

            if (m_StartGame)
            {
                // The change happens here in the update, not in the event handler.
                ChangeState<ProcedureMain>(procedureOwner);
            }
        }

        protected override void OnLeave(ProcedureOwner procedureOwner, bool isShutdown)
        {
            GameEntry.Event.Unsubscribe(GameStartEventArgs.EventId, OnGameStart);
            base.OnLeave(procedureOwner, isShutdown);
        }

        private void OnGameStart(object sender, GameEventArgs e)
        {
            m_StartGame = true;
        }
    }
}
