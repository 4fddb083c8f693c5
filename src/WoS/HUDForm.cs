/*
 * Runs the in-battle HUD: the level banner, health sliders for both camps, four spell slots with
 * cooldown masks, the diamond count, a pause menu and the win or lose settlement with an ad that
 * doubles the reward. OnInit wires the buttons and loads the spell table once, and OnOpen resets
 * the state for each battle. A spell is cast in two steps: OnClickSpells selects it, then a screen
 * tap forwarded to OnClickScreen raycasts the ground, fires a cast event, starts the cooldown that
 * OnUpdate counts down and charges diamonds. The exit and back buttons only raise BackToMenu for
 * the caller to read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class HUDForm : UGuiForm
    {
        [SerializeField]
        private ProcedureMain m_ProcedureMain = null;

        [SerializeField]
        private GameObject m_SuccessTip;

        [SerializeField]
        private GameObject m_FailureTip;

        [SerializeField]
        private GameObject m_Options;

        [SerializeField]
        private Button m_PauseBtn;

        [SerializeField]
        private Button m_ResumeBtn;

        [SerializeField]
        private Button m_ExitBtn;

        [SerializeField]
        private Text m_LevelTxt;

        [SerializeField]
        private Button m_SuccessBackBtn;

        [SerializeField]
        private Button m_FailureBackBtn;

        [SerializeField]
        private Slider m_PlayerSlider;

        [SerializeField]
        private Slider m_BotSlider;

        [SerializeField]
        private Text m_SuccessRewardDiamondTxt;

        [SerializeField]
        private Text m_FailureRewardDiamondTxt;

        [SerializeField]
        private Button m_SuccessADBtn;

        [SerializeField]
        private Button m_FailureADBtn;

        [SerializeField]
        private Text m_DiamondTxt;

        [SerializeField]
        private Image[] m_CDMask;

        [SerializeField]
        private Button[] m_SpellBtn;

        [SerializeField]
        private Text m_Description;

        [SerializeField]
        private Text m_Cost;

        /// <summary>
        /// One remaining cooldown per spell slot, in seconds, where a value above zero means the
        /// spell is cooling down. Its length of 4 means m_SpellData, m_CDMask and m_SpellBtn must
        /// each have at least four entries.
        /// </summary>
        private float[] m_SpellTimer;
        /// <summary>
        /// Diamonds held during the battle. They are copied from PlayerData on open and lowered by
        /// each cast, and the saved PlayerData is charged alongside.
        /// </summary>
        private float m_Diamond;
        private bool m_Result;
        private int levelCount;
        /// <summary>
        /// Index of the selected spell, or -1 when none is selected.
        /// </summary>
        private int m_SpellIndex = -1;

        public bool BackToMenu { get; set; }

        private Camera m_GameCamera;
        private DRSpell[] m_SpellData;
        private static Callback cd;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);

            m_ProcedureMain = userData as ProcedureMain;
            m_PauseBtn.onClick.AddListener(OnClickPause);
            m_ResumeBtn.onClick.AddListener(OnClickResume);
            m_ExitBtn.onClick.AddListener(OnClickExit);
            m_SuccessBackBtn.onClick.AddListener(OnClickSuccessBack);
            m_FailureBackBtn.onClick.AddListener(OnClickFailureBack);
            m_SuccessADBtn.onClick.AddListener(OnClickAD);
            m_FailureADBtn.onClick.AddListener(OnClickAD);

            m_SuccessRewardDiamondTxt.text = "0";
            m_FailureRewardDiamondTxt.text = "0";

            m_GameCamera = Camera.main;

            m_SpellTimer = new float[4];
            m_SpellData = GameEntry.DataTable.GetDataTable<DRSpell>().GetAllDataRows();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnGameOver hides the pause button, so it is shown again here.
            m_PauseBtn.gameObject.SetActive(true);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            for (int i = 0; i < m_SpellTimer.Length; i++)
            {
                if (m_SpellTimer[i] > 0)
                {
                    // Game time, so the cooldowns stand still while the game is paused.
                    m_SpellTimer[i] -= elapseSeconds;
                    UpdateCDMask(i);
                }
            }
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            BackToMenu = false;

            // The saved level is 0-based, so adding 1 gives the level number that is shown and
            // checked against AvailableLevel. With 2 saved, the banner shows 3.
            levelCount = GameEntry.Setting.GetInt("Setting.LevelCount") + 1;
            m_Diamond = GameEntry.Setting.GetObject<PlayerData>("PlayerData").Diamond;

            m_LevelTxt.text = "关卡 " + levelCount;
            m_LevelTxt.gameObject.SetActive(true);
            // Invoked by name, so renaming LevelTxtHide stops the banner from hiding after 1.2
            // seconds.
            Invoke("LevelTxtHide", 1.2f);

            m_PlayerSlider.value = 1.0f;
            m_BotSlider.value = 1.0f;

            m_SpellIndex = -1;
            m_Description.text = string.Empty;
            m_Cost.text = string.Empty;

            for (int i = 0; i < m_SpellTimer.Length; i++)
            {
                m_SpellTimer[i] = 0.0f;
                // A spell stays masked and disabled if its unlock level is not reached or the
                // diamonds held on open cannot pay for it. OnClickScreen checks the cost again.
                if (levelCount < m_SpellData[i].AvailableLevel || m_Diamond < m_SpellData[i].Cost)
                {
                    m_CDMask[i].fillAmount = 1.0f;
                    m_SpellBtn[i].interactable = false;
                }
                else
                {
                    m_CDMask[i].fillAmount = 0.0f;
                    m_SpellBtn[i].interactable = true;
                }
            }

            // Both ad buttons are enabled again for each battle, and GetADReward disables them
            // after one reward.
            m_SuccessADBtn.interactable = true;
            m_FailureADBtn.interactable = true;
            m_DiamondTxt.text = m_Diamond.ToString();

            GameEntry.Pay.CanShowRewardADBtn(m_SuccessADBtn.gameObject);
            GameEntry.Pay.CanShowRewardADBtn(m_FailureADBtn.gameObject);
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            m_SuccessTip.SetActive(false);
            m_FailureTip.SetActive(false);
            // Restores the tips' starting scale so the next settlement's scale flash again begins
            // from 0.6.
            m_SuccessTip.transform.localScale = Vector3.one * 0.6f;
            m_FailureTip.transform.localScale = Vector3.one * 0.6f;
        }

        private void OnClickResume()
        {
            m_Options.SetActive(false);
            GameEntry.Base.ResumeGame();
        }

        private void OnClickExit()
        {
            m_Options.SetActive(false);
            // Undoes the pause set in OnClickPause before flagging the return, so the game is not
            // left paused.
            GameEntry.Base.ResumeGame();
            BackToMenu = true;
        }

        private void OnClickPause()
        {
            m_Options.SetActive(true);
            GameEntry.Base.PauseGame();
            GameEntry.Pay.PopPauseWindowAD();
        }

        private void OnClickAD()
        {
            GameEntry.Pay.PlayRewardAD(() => { GetADReward(); }, () => { });
        }

        public void OnClickSpells(int index)
        {
            // A spell still cooling down clears the selection instead, so the next tap casts
            // nothing.
            if (m_SpellTimer[index] > 0)
            {
                m_SpellIndex = -1;
                return;
            }
            m_SpellIndex = index;
            m_Description.text = m_SpellData[index].Name + ": " + m_SpellData[index].Description;
            m_Cost.text = "消耗:" + m_SpellData[index].Cost + "钻石";
        }

        /// <summary>
        /// Disables both ad buttons so the reward is granted once per battle, then rolls whichever
        /// reward text is visible up to double. With RewardDiamond 50, a success text goes from 50
        /// to 100, and a failure text, paid at a fifth, goes from 10 to 20.
        /// </summary>
        private void GetADReward()
        {
            m_SuccessADBtn.interactable = false;
            m_FailureADBtn.interactable = false;
            m_ProcedureMain.GainDiamondReward();
            if (m_SuccessRewardDiamondTxt.gameObject.activeInHierarchy)
            {
                // The roll starts from the parsed displayed text, so that text must stay a plain
                // number.
                UIUtility.TextRolling(m_SuccessRewardDiamondTxt, float.Parse(m_SuccessRewardDiamondTxt.text), GameEntry.DataNode.GetData<VarInt>("RewardDiamond").Value * 2, 1f);
            }
            if (m_FailureRewardDiamondTxt.gameObject.activeInHierarchy)
            {
                UIUtility.TextRolling(m_FailureRewardDiamondTxt, float.Parse(m_FailureRewardDiamondTxt.text), GameEntry.DataNode.GetData<VarInt>("RewardDiamond").Value * 2 * 0.2f, 1f);
            }
        }

        public void OnClickScreen(Vector3 pos)
        {
            // -1 means no spell is selected. A spell still cooling down, or one the diamonds left
            // cannot pay for, cannot be cast even if it was selected earlier.
            if (m_SpellIndex < 0 || m_SpellTimer[m_SpellIndex] > 0 || m_Diamond < m_SpellData[m_SpellIndex].Cost)
            {
                return;
            }
            // Only hits on the Ground layer within 1000 units count, and a miss casts nothing and
            // costs nothing.
            Ray ray = m_GameCamera.ScreenPointToRay(pos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000.0f, 1 << LayerMask.NameToLayer("Ground")))
            {
                // The spell index doubles as its SpellType, so the order of the spell table must
                // match the order of the enum.
                GameEntry.Event.Fire(this, new CastSpellEventArgs((SpellType)m_SpellIndex, hit.point));
                m_SpellTimer[m_SpellIndex] = m_SpellData[m_SpellIndex].CoolDown;
                m_Diamond -= m_SpellData[m_SpellIndex].Cost;
                PlayerData data = GameEntry.Setting.GetObject<PlayerData>("PlayerData");
                // The saved PlayerData is charged too, so spent diamonds stay spent after the
                // battle. The cost is truncated to int here.
                data.UpdateDiamondCount((int)-m_SpellData[m_SpellIndex].Cost);
                GameEntry.Setting.SetObject<PlayerData>("PlayerData", data);
                // Rolls from the value currently displayed, over 0.2 seconds.
                UIUtility.TextRolling(m_DiamondTxt, float.Parse(m_DiamondTxt.text), m_Diamond, 0.2f);
            }
        }

        public void OnGameOver(bool result)
        {
            m_Result = result;
            m_PauseBtn.gameObject.SetActive(false);
            // The settlement appears 1.5 seconds later through a name-based Invoke.
            Invoke("ShowSettlement", 1.5f);
        }

        private void UpdateCDMask(int index)
        {
            // The fill is the remaining share of the cooldown: with CoolDown 10 and 4 seconds
            // left, it is 0.4. On the last frame the timer can dip below zero, and fillAmount
            // clamps that to 0.
            m_CDMask[index].fillAmount = m_SpellTimer[index] / m_SpellData[index].CoolDown;
        }

        private void ShowSettlement()
        {
            if (m_Result)
            {
                m_SuccessTip.SetActive(true);
                UIUtility.ScaleFlash(m_SuccessTip.transform, Vector3.one * 1.2f, 300 / 1000f, 0.12f);
                UIUtility.TextRolling(m_SuccessRewardDiamondTxt, 0f, GameEntry.DataNode.GetData<VarInt>("RewardDiamond").Value, 1f);
            }
            else
            {
                m_FailureTip.SetActive(true);
                UIUtility.ScaleFlash(m_FailureTip.transform, Vector3.one * 1.2f, 300 / 1000f, 0.12f);
                // A loss pays a fifth of the level's RewardDiamond, which MenuForm stores when it
                // opens.
                UIUtility.TextRolling(m_FailureRewardDiamondTxt, 0f, GameEntry.DataNode.GetData<VarInt>("RewardDiamond").Value * 0.2f, 1f);
            }
            GameEntry.Pay.PopWindowAD();
        }

        private void LevelTxtHide()
        {
            m_LevelTxt.gameObject.SetActive(false);
        }

        private void OnClickSuccessBack()
        {
            m_SuccessTip.SetActive(false);
            BackToMenu = true;
        }

        private void OnClickFailureBack()
        {
            m_FailureTip.SetActive(false);
            BackToMenu = true;
        }

        public void UpdateSlider(CampType campType, float sliderValue)
        {
            // Any camp other than Bot drives the player slider, and the bar rolls from its current
            // value over 0.1 seconds.
            if (campType == CampType.Bot)
            {
                UIUtility.SliderRolling(m_BotSlider, m_BotSlider.value, sliderValue, 0.1f);
            }
            else
            {
                UIUtility.SliderRolling(m_PlayerSlider, m_PlayerSlider.value, sliderValue, 0.1f);
            }
        }
    }
}
