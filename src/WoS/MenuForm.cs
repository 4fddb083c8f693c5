/*
 * Runs the lineup menu before a battle. The player picks a soldier type, places copies of it on
 * slots and pays for each from the level's gold budget, upgrades types with saved diamonds, and
 * starts the battle. Placement is driven by AddStickmanEventArgs, which is handled only while the
 * form is open; each placement charges gold, and CheckGoldAvailable then enables or locks the type
 * buttons and fires SlotAvailableEventArgs. Soldier ids start at 2: m_SoldierIndex is the id sent
 * to entity data, while table rows, prices and saved levels use m_SoldierIndex - 2. Upgrades write
 * PlayerData and save the settings at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameFramework.DataNode;
using UnityGameFramework.Runtime;
using GameFramework.Entity;

namespace WoS
{
    public class MenuForm : UGuiForm
    {
        [SerializeField]
        private Button m_StartBtn;

        [SerializeField]
        private Button[] m_SoldierBtn;

        [SerializeField]
        private Button[] m_SoldierTipBtn;

        [SerializeField]
        private Text[] m_SoldierPriceTxt;

        [SerializeField]
        private Text[] m_SoldierPriceShadowTxt;

        [SerializeField]
        private Button m_ClearBtn;

        [SerializeField]
        private Text m_GoldTxt;

        [SerializeField]
        private Text m_LevelCountTxt;

        [SerializeField]
        private Text m_LevelCountShadowTxt;

        [SerializeField]
        private Slider m_AttackSlider;

        [SerializeField]
        private Slider m_HPSlidier;

        [SerializeField]
        private Button m_UpgradeBtn;

        [SerializeField]
        private Text m_UpgradePrice;

        [SerializeField]
        private Text m_Diamond;

        [SerializeField]
        private Button m_VocalBtn;

        [SerializeField]
        private Button m_MuteBtn;

        //Attribute    
        [SerializeField]
        private GameObject[] m_Star;

        //Tip
        [SerializeField]
        private GameObject m_LockTip;

        [SerializeField]
        private GameObject m_EmptyTip;

        [SerializeField]
        private GameObject m_ResourcesTip;

        [SerializeField]
        private Text[] m_RequiredLevel;

        [SerializeField]
        private Button m_StartTipBtn;

        [SerializeField]
        private Transform m_Attribute;

        [SerializeField]
        private Button m_ExitBtn;

        private ProcedureMenu m_ProcedureMenu;
        private IDataNode[] m_PlayerNodes;
        private IEntity[] m_SlotEntities;
        private IEntity[] m_ModelEntities;
        private Transform tmpTransform;
        private int m_CurrentLevel;
        private int m_CurrentGold;
        private int m_CurrentDiamond;
        /// <summary>
        /// Id of the selected soldier type as passed to SoldierData and ModelData. The value 2
        /// selects the first button's type, which is row 0 of m_drSoldier.
        /// </summary>
        private int m_SoldierIndex = 2;
        /// <summary>
        /// Whether the selected type may be placed now; OnAddStickman ignores placements while it
        /// is false.
        /// </summary>
        private bool m_AbleToAdd = true;
        private bool m_HasInit;
        private DRLevelGold[] m_LevelGold;
        private DRSoldier[] m_drSoldier;
        private List<float> m_SoldierPrice;
        private List<int> m_AvailableLevel;
        private PlayerData m_PlayerData;
        /// <summary>
        /// Holds the one tip on screen. ShowTip hides the current tip before queueing the next, so
        /// at most one tip is queued.
        /// </summary>
        private Queue<GameObject> m_TipQueue;

        public bool IsGameStart { get; private set; }

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);

            m_TipQueue = new Queue<GameObject>();
            m_ProcedureMenu = userData as ProcedureMenu;
            m_StartBtn.onClick.AddListener(OnClickStart);
            m_ClearBtn.onClick.AddListener(OnClickClear);
            m_UpgradeBtn.onClick.AddListener(OnClickUpgrade);
            m_VocalBtn.onClick.AddListener(OnClickVocalBtn);
            m_MuteBtn.onClick.AddListener(OnClickMuteBtn);
            m_StartTipBtn.onClick.AddListener(OnClickStartTip);
            m_ExitBtn.onClick.AddListener(OnClickExit);
            for (int i = 0; i < m_SoldierBtn.Length; i++)
            {
                // Copied on each pass because the lambda would otherwise capture the shared loop
                // variable, and every button would get the last id. Button i selects id i + 2.
                int index = i + 2;
                m_SoldierBtn[i].onClick.AddListener(() => { OnClickSoldier(index); });
            }
            for (int i = 0; i < m_SoldierTipBtn.Length; i++)
            {
                // This is the same per-pass copy, but tip button i maps straight to row i with no
                // offset.
                int _i = i;
                m_SoldierTipBtn[i].onClick.AddListener(() => { OnClickSoldierTip(_i); });
            }
            var dt = GameEntry.DataTable.GetDataTable<DRLevelGold>();
            m_LevelGold = dt.GetAllDataRows();
            m_CurrentLevel = GameEntry.Setting.GetInt("Setting.LevelCount");
            // The 0-based saved level indexes the gold table directly, so the table needs one row
            // for each level.
            m_GoldTxt.text = m_LevelGold[m_CurrentLevel].Gold.ToString();

            var dt2 = GameEntry.DataTable.GetDataTable<DRSoldier>("Player");
            m_drSoldier = dt2.GetAllDataRows();
            m_SoldierPrice = new List<float>();
            m_AvailableLevel = new List<int>();
            // Every soldier row feeds the price and unlock lists, but only as many rows as there
            // are price labels get their price shown. The shadow labels need at least as many
            // entries.
            for (int i = 0; i < m_drSoldier.Length; i++)
            {
                if (i < m_SoldierPriceTxt.Length)
                {
                    m_SoldierPriceTxt[i].text = m_drSoldier[i].Price.ToString();
                    m_SoldierPriceShadowTxt[i].text = m_drSoldier[i].Price.ToString();
                }
                m_SoldierPrice.Add(m_drSoldier[i].Price);
                m_AvailableLevel.Add(m_drSoldier[i].AvailableLevel);
            }

            // Starts with every sound group unmuted and the sound-on button showing.
            OnClickMuteBtn();
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Paired with the Unsubscribe in OnClose, so a closed or re-created form places nothing.
            GameEntry.Event.Subscribe(AddStickmanEventArgs.EventId, OnAddStickman);
            // Start stays disabled until OnAddStickman places a soldier.
            m_StartBtn.interactable = false;
            m_StartTipBtn.gameObject.SetActive(true);

            m_CurrentLevel = GameEntry.Setting.GetInt("Setting.LevelCount");

            m_PlayerData = GameEntry.Setting.GetObject<PlayerData>("PlayerData");
            m_CurrentDiamond = m_PlayerData.GetIntDiamondCount();
            m_Diamond.text = m_CurrentDiamond.ToString();

            m_LevelCountTxt.text = (m_CurrentLevel + 1).ToString();
            m_LevelCountShadowTxt.text = m_LevelCountTxt.text;
            m_GoldTxt.text = m_LevelGold[m_CurrentLevel].Gold.ToString();
            m_CurrentGold = m_LevelGold[m_CurrentLevel].Gold;

            // HUDForm reads this value for the settlement and for the ad reward.
            GameEntry.DataNode.SetData<VarInt>("RewardDiamond", m_LevelGold[m_CurrentLevel].Diamond);

            // Clears the previous lineup and resets gold to the level budget, which also refreshes
            // which type buttons are enabled.
            OnClickClear();
            ShowModel();
            CheckDiamondAvailable();
            UpdateDiamondTxt();
        }

        protected override void OnClose(object userData)
        {
            m_ProcedureMenu = null;
            GameEntry.Event.Unsubscribe(AddStickmanEventArgs.EventId, OnAddStickman);
            base.OnClose(userData);
        }

        private void OnClickSoldier(int index)
        {
            // Reselecting the current type does nothing, not even the click sound.
            if (index == m_SoldierIndex)
            {
                return;
            }
            GameEntry.Sound.PlayUISound(10000);
            m_SoldierIndex = index;
            m_AbleToAdd = true;
            GameEntry.Event.Fire(this, new SlotAvailableEventArgs(m_AbleToAdd));
            CheckDiamondAvailable();
            ShowModel();
            UpdateDiamondTxt();
        }

        private void OnClickStart()
        {
            // Slots are hidden before the start event so the battle begins without them, and
            // IsGameStart is set before Close.
            m_SlotEntities = GameEntry.Entity.GetEntityGroup("Slots").GetAllEntities();
            foreach (var slot in m_SlotEntities)
            {
                GameEntry.Entity.HideEntity(slot.Id);
            }
            IsGameStart = true;
            HideModel();
            GameEntry.Event.Fire(this, new GameStartEventArgs());
            Close();
        }

        private void OnAddStickman(object sender, GameFramework.Event.GameEventArgs e)
        {
            if (!m_AbleToAdd)
            {
                return;
            }
            GameEntry.Sound.PlayUISound(10003);
            var ne = e as AddStickmanEventArgs;
            // The soldier spawns at the event's position with yaw 90 and scale 0.3, and a
            // placement effect appears at the same point.
            GameEntry.Entity.ShowStickman(new SoldierData(GameEntry.Entity.GenerateSerialId(), m_SoldierIndex, CampType.Player)
            {
                Position = ne.Position,
                Rotation = Quaternion.Euler(new Vector3(0, 90, 0)),
                Scale = new Vector3(0.3f, 0.3f, 0.3f)
            });
            GameEntry.Entity.ShowEffect(new EffectData(GameEntry.Entity.GenerateSerialId(), 305)
            {
                Position = ne.Position,
                Rotation = Quaternion.Euler(new Vector3(-90, 0, 0)),
                Scale = Vector3.one * 0.2f
            });
            m_StartBtn.interactable = true;
            m_StartTipBtn.gameObject.SetActive(false);
            // Each placement charges the selected type's price; for example, a budget of 100 minus
            // a price of 30 leaves 70.
            UpdateGoldTxt();
        }

        private void UpdateGoldTxt(bool reset = false)
        {
            int oldGold = m_CurrentGold;
            if (reset)
            {
                m_CurrentGold = m_LevelGold[m_CurrentLevel].Gold;
            }
            else
            {
                // Float prices from the table are truncated to int when charged.
                m_CurrentGold -= (int)m_SoldierPrice[m_SoldierIndex - 2];
            }
            // Rolls the label from the old value over 0.3 seconds.
            UIUtility.TextRolling(m_GoldTxt, oldGold, m_CurrentGold, 300f / 1000);
            CheckGoldAvailable(m_CurrentGold);
        }

        private void UpdateDiamondTxt()
        {
            if (m_PlayerData.IsSoldierOnTopLevel(m_SoldierIndex - 2))
            {
                // OnClickUpgrade parses this label back as the price. So '--' may only appear
                // while the upgrade button is disabled, and CheckDiamondAvailable disables it at
                // the top level.
                m_UpgradePrice.text = "--";
            }
            else
            {
                m_UpgradePrice.text = m_drSoldier[m_SoldierIndex - 2].GetUpgradePrice(m_PlayerData.GetSoldierLevel(m_SoldierIndex - 2)).ToString();
            }
        }

        private void CheckDiamondAvailable()
        {
            int index = m_SoldierIndex - 2;
            m_UpgradeBtn.interactable = true;
            // The button is enabled only below the top level and when saved diamonds cover the
            // next upgrade price.
            if (m_PlayerData.IsSoldierOnTopLevel(index) || !m_PlayerData.CanDiamondAfford(m_drSoldier[index].GetUpgradePrice(m_PlayerData.GetSoldierLevel(index))))
            {
                m_UpgradeBtn.interactable = false;
            }
        }

        /// <summary>
        /// A type is buyable when gold covers its price and the level has reached its
        /// AvailableLevel. With 20 gold and prices of 10 and 30, the first button is enabled and
        /// the second is disabled with its tip button shown. Rows without a button are skipped, and
        /// m_AbleToAdd follows the selected type.
        /// </summary>
        private void CheckGoldAvailable(int goldNum)
        {
            for (int i = 0; i < m_SoldierPrice.Count; i++)
            {
                if (goldNum >= m_SoldierPrice[i] && m_CurrentLevel >= m_AvailableLevel[i])
                {
                    if (i < m_SoldierBtn.Length)
                    {
                        m_SoldierBtn[i].interactable = true;
                        m_SoldierTipBtn[i].gameObject.SetActive(false);
                        if (i == m_SoldierIndex - 2)
                        {
                            m_AbleToAdd = true;
                        }
                    }
                }
                else
                {
                    if (i < m_SoldierBtn.Length)
                    {
                        m_SoldierBtn[i].interactable = false;
                        m_SoldierTipBtn[i].gameObject.SetActive(true);
                        if (i == m_SoldierIndex - 2)
                        {
                            m_AbleToAdd = false;
                        }
                    }
                }
            }
            // Fired on every check, so the slots always get the current state.
            GameEntry.Event.Fire(this, new SlotAvailableEventArgs(m_AbleToAdd));
        }

        private void OnClickClear()
        {
            // Each child node holds a soldier's transform, and that soldier's SoldierLogic clears
            // it.
            m_PlayerNodes = GameEntry.DataNode.GetOrAddNode("PlayerSoldiers").GetAllChild();
            foreach (var node in m_PlayerNodes)
            {
                tmpTransform = node.GetData<VarTransform>().Value;
                tmpTransform.GetComponent<SoldierLogic>().Clear();
            }
            var slotEntities = GameEntry.Entity.GetEntityGroup("Slots").GetAllEntities();
            foreach (var slot in slotEntities)
            {
                (slot.Handle as GameObject).GetComponent<SlotLogic>().ClearSlot();
            }
            // Nothing is placed after a clear, so start is disabled again until the next
            // placement.
            m_StartBtn.interactable = false;
            UpdateGoldTxt(true);
            GameEntry.Event.Fire(this, new ClearLineUpEventArgs());
        }

        private void OnClickSoldierTip(int index)
        {
            // If the level already unlocks the type, only gold can be short, so the resources tip
            // shows. Otherwise the lock tip shows the required level, 1-based.
            if (m_CurrentLevel >= m_drSoldier[index].AvailableLevel)
            {
                ShowTip(m_ResourcesTip);
            }
            else
            {
                foreach (var l in m_RequiredLevel)
                {
                    l.text = (m_drSoldier[index].AvailableLevel + 1).ToString();
                }
                ShowTip(m_LockTip);
            }
        }

        private void ShowTip(GameObject tip)
        {
            if (m_TipQueue.Count > 0)
            {
                HideTip();
                // CancelInvoke drops the pending hide of the tip just hidden, so that hide cannot
                // dequeue the new tip early.
                CancelInvoke("HideTip");
            }
            m_TipQueue.Enqueue(tip);
            tip.SetActive(true);
            // Called by name, so renaming HideTip breaks the automatic hiding.
            Invoke("HideTip", 1.5f);
        }

        private void HideTip()
        {
            m_TipQueue.Dequeue().SetActive(false);
        }

        private void ShowModel()
        {
            // Hides the previous preview so only one model is shown.
            HideModel();
            GameEntry.Entity.ShowModel(new ModelData(GameEntry.Entity.GenerateSerialId(), m_SoldierIndex)
            {
                Position = new Vector3(m_Attribute.position.x, 0, 0),
                Rotation = Quaternion.Euler(0, 180, 0),
                Scale = new Vector3(2, 2, 2)
            });
            UpdateAttributeValue();
        }

        private void HideModel()
        {
            GetModelEntities();
            foreach (var m in m_ModelEntities)
            {
                GameEntry.Entity.HideEntity(m.Id);
            }
        }

        private void GetModelEntities()
        {
            m_ModelEntities = GameEntry.Entity.GetEntityGroup("MenuStickman").GetAllEntities();
        }

        private void UpdateAttributeValue()
        {
            int index = m_SoldierIndex - 2;
            float attackValue = m_drSoldier[index].GetAttackValue(m_PlayerData.GetSoldierLevel(index));
            float HPValue = m_drSoldier[index].GetHPValue(m_PlayerData.GetSoldierLevel(index));
            // The sliders are scaled by fixed maxima of 200 attack and 500 HP, so attack 50 gives
            // 0.25. A Slider clamps any value beyond its range.
            m_AttackSlider.value = attackValue / 200f;
            m_HPSlidier.value = HPValue / 500f;
            int level = m_PlayerData.GetSoldierLevel(m_SoldierIndex - 2);
            for (int i = 0; i < m_Star.Length; i++)
            {
                // Stars are counted from index 0, so level 0 lights one star and level 2 lights
                // three.
                if (i <= level)
                {
                    m_Star[i].SetActive(true);
                }
                else
                {
                    m_Star[i].SetActive(false);
                }
            }
        }

        private void OnClickUpgrade()
        {
            // The price comes from the label set by UpdateDiamondTxt.
            int upgradeNum = int.Parse(m_UpgradePrice.text);
            m_CurrentDiamond -= upgradeNum;
            m_PlayerData.UpdateDiamondCount(-upgradeNum);
            m_PlayerData.UpgradeSoldier(m_SoldierIndex - 2);
            GameEntry.Entity.ShowEffect(new EffectData(GameEntry.Entity.GenerateSerialId(), 306)
            {
                Position = m_Attribute.position + new Vector3(0, 2, 0)
            });
            // Saved at once so the upgrade and the spent diamonds persist.
            GameEntry.Setting.SetObject<PlayerData>("PlayerData", m_PlayerData);
            GameEntry.Setting.Save();
            UIUtility.TextRolling(m_Diamond, float.Parse(m_Diamond.text), m_CurrentDiamond, 0.3f);
            // Refreshed after the level changes so the button, the price and the stats all reflect
            // the new level.
            CheckDiamondAvailable();
            UpdateDiamondTxt();
            UpdateAttributeValue();
        }

        private void OnClickVocalBtn()
        {
            // The sound-on button mutes all groups and swaps to the mute button, which unmutes
            // them again.
            m_VocalBtn.gameObject.SetActive(false);
            m_MuteBtn.gameObject.SetActive(true);
            foreach (var g in GameEntry.Sound.GetAllSoundGroups())
            {
                GameEntry.Sound.Mute(g.Name, true);
            }
        }

        private void OnClickMuteBtn()
        {
            m_VocalBtn.gameObject.SetActive(true);
            m_MuteBtn.gameObject.SetActive(false);
            foreach (var g in GameEntry.Sound.GetAllSoundGroups())
            {
                GameEntry.Sound.Mute(g.Name, false);
            }
        }

        private void OnClickStartTip()
        {
            ShowTip(m_EmptyTip);
        }

        private void OnClickExit()
        {
            GameEntry.Pay.Quit();
        }
    }
}
