/*
 * Gives the rest of the game static access to the framework's components and, once all are fetched
 * in Start, loads every data table, makes sure saved player data exists and stores a White
 * material in the data nodes. The properties stay null until Start runs, so code that reads them
 * must run after it.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// 游戏入口。Holds the framework's components of the scene and, before the first screen, loads what the game
    /// reads: the data tables, the player's data (made on a first run) and the white material of the bots.
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        public static BaseComponent Base { get; private set; }

        public static DataNodeComponent DataNode { get; private set; }

        public static DataTableComponent DataTable { get; private set; }

        public static EntityComponent Entity { get; private set; }

        public static EventComponent Event { get; private set; }

        public static FsmComponent Fsm { get; private set; }

        public static SettingComponent Setting { get; private set; }

        public static SoundComponent Sound { get; private set; }

        public static UIComponent UI { get; private set; }

        public static PayComponent Pay { get; private set; }

        private void Start()
        {
            Base = UnityGameFramework.Runtime.GameEntry.GetComponent<BaseComponent>();
            DataNode = UnityGameFramework.Runtime.GameEntry.GetComponent<DataNodeComponent>();
            DataTable = UnityGameFramework.Runtime.GameEntry.GetComponent<DataTableComponent>();
            Entity = UnityGameFramework.Runtime.GameEntry.GetComponent<EntityComponent>();
            Event = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            Fsm = UnityGameFramework.Runtime.GameEntry.GetComponent<FsmComponent>();
            Setting = UnityGameFramework.Runtime.GameEntry.GetComponent<SettingComponent>();
            Sound = UnityGameFramework.Runtime.GameEntry.GetComponent<SoundComponent>();
            UI = UnityGameFramework.Runtime.GameEntry.GetComponent<UIComponent>();
            Pay = UnityGameFramework.Runtime.GameEntry.GetComponent<PayComponent>();

            // Preload runs last because it uses DataTable, Setting and DataNode.
            Preload();
        }

        private void Preload()
        {
            DataTable.LoadDataTable<DREntity>("Entity");
            // One row type, two tables: the DRSoldier rows of player and bot are told apart by the
            // names Player and Bot.
            DataTable.LoadDataTable<DRSoldier>("PlayerSoldier", "Player");
            DataTable.LoadDataTable<DRSoldier>("BotSoldier", "Bot");
            DataTable.LoadDataTable<DRLevel>("Level");
            DataTable.LoadDataTable<DRLevelGold>("LevelGold");
            DataTable.LoadDataTable<DRSpell>("Spell");
            DataTable.LoadDataTable<DRMusic>("Music");
            DataTable.LoadDataTable<DRSound>("Sound");
            DataTable.LoadDataTable<DRUISound>("UISound");

            // On a first run nothing is saved under PlayerData, so a default one is stored and
            // saved at once; later reads, such as the battle reward, can then count on it.
            if (Setting.GetObject<PlayerData>("PlayerData") == null)
            {
                Setting.SetObject<PlayerData>("PlayerData", new PlayerData());
                Setting.Save();
            }

            // Art is not here: the bots' material is a blank placeholder named White.
            DataNode.SetData<VarMaterial>("White", new Material { name = "White" });
        }
    }
}
