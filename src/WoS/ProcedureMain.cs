using GameFramework.Event;
using GameFramework.Procedure;
using UnityEngine;
using UnityGameFramework.Runtime;
using ProcedureOwner = GameFramework.Fsm.IFsm<GameFramework.Procedure.IProcedureManager>;

namespace WoS
{
    /// <summary>
    /// 战斗流程。Opens the HUD and starts the battle on entry, pays the reward when it is over and goes back to
    /// the menu when the HUD asks for it.
    /// </summary>
    public class ProcedureMain : ProcedureBase
    {
        private GameLogic m_GameLogic;
        private HUDForm m_HUDForm;
        private bool m_PlayerWin;

        protected override void OnInit(ProcedureOwner procedureOwner)
        {
            base.OnInit(procedureOwner);
            // Made with the procedures, not on entry: it counts the HP of the soldiers placed in the menu.
            m_GameLogic = new GameLogic();
        }

        protected override void OnEnter(ProcedureOwner procedureOwner)
        {
            base.OnEnter(procedureOwner);
            m_HUDForm = null;
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUIFormSuccess);
            GameEntry.Event.Subscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Subscribe(CameraMoveEventArgs.EventId, OnCameraMove);

            GameEntry.UI.OpenUIForm(UIFormId.HUDForm, this);
            m_GameLogic.Initialize();
        }

        protected override void OnUpdate(ProcedureOwner procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            m_GameLogic.Update(elapseSeconds, realElapseSeconds);

            if (m_HUDForm != null && m_HUDForm.BackToMenu)
            {
                m_GameLogic.ClearSoldierEntity();
                m_HUDForm.Close();
                ChangeState<ProcedureMenu>(procedureOwner);
            }
        }

        protected override void OnLeave(ProcedureOwner procedureOwner, bool isShutdown)
        {
            GameEntry.Event.Unsubscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUIFormSuccess);
            GameEntry.Event.Unsubscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Unsubscribe(CameraMoveEventArgs.EventId, OnCameraMove);
            base.OnLeave(procedureOwner, isShutdown);
        }

        /// <summary>
        /// Pays the battle's reward into the saved player data: all of it on a win, a fifth on a loss.
        /// </summary>
        public void GainDiamondReward()
        {
            int reward = GameEntry.DataNode.GetData<VarInt>("RewardDiamond");
            PlayerData data = GameEntry.Setting.GetObject<PlayerData>("PlayerData");
            data.UpdateDiamondCount(m_PlayerWin ? reward : (int)(reward * 0.2f));
            GameEntry.Setting.SetObject<PlayerData>("PlayerData", data);
            GameEntry.Setting.Save();
        }

        private void OnOpenUIFormSuccess(object sender, GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs ne = (OpenUIFormSuccessEventArgs)e;
            if (ne.UserData == this)
            {
                m_HUDForm = (HUDForm)ne.UIForm.Logic;
            }
        }

        private void OnGameOver(object sender, GameEventArgs e)
        {
            m_PlayerWin = ((GameOverEventArgs)e).PlayerWin;
            m_HUDForm.OnGameOver(m_PlayerWin);
            int nextLevel = GameEntry.Setting.GetInt("Setting.LevelCount") + 1;
            if (m_PlayerWin && nextLevel < GameEntry.DataTable.GetDataTable<DRLevelGold>().Count)
            {
                GameEntry.Setting.SetInt("Setting.LevelCount", nextLevel);
            }
            GainDiamondReward();
        }

        private void OnCameraMove(object sender, GameEventArgs e)
        {
            Camera.main.transform.position += new Vector3(((CameraMoveEventArgs)e).Delta, 0f, 0f);
        }
    }
}
