/*
 * Runs one battle round. The constructor subscribes six event handlers, Initialize spawns the
 * level's bot stickmen on random grid cells and marks the game started, and Shutdown removes the
 * subscriptions. HP totals per side grow as soldier entities finish showing, and slider events add
 * deltas that are pushed to the HUD as current/total ratios. When soldier nodes change, an empty
 * side ends the round with a GameOver event and hides all spell entities. The HUD reference
 * arrives through the UI-open event, so it has to be set before any slider update.
 */
using DG.Tweening;
using GameFramework.DataNode;
using GameFramework.DataTable;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class GameLogic
    {
        //数据节点，用于快速获取在场士兵


        IDataNode[] m_EnemyNodes;
        /// <summary>
        /// Child nodes of "BotSoldiers" and "PlayerSoldiers"; they are fetched again on every node
        /// change and before clearing, so the emptiness checks use current data.
        /// </summary>
        IDataNode[] m_PlayerNodes;
        HUDForm m_HUDForm;

        private SoldierData tmpSoldierData;
        private Transform tmpTransform;

        /// <summary>
        /// HP sums per side: totals add each soldier's Hp when it is shown, currents also take
        /// slider deltas, and their ratio drives the HUD slider.
        /// </summary>
        private float totalPlayerHP;
        private float totalBotHP;
        private float currentPlayerHP;
        private float currentBotHP;

        private GameFramework.Entity.IEntityGroup m_SpellGroup;
        /// <summary>
        /// Grid cells already taken in this round, used to keep bot spawn cells distinct.
        /// </summary>
        private List<pos> m_Pos;
        public bool IsGameStart { get; protected set; }
        public GameLogic()
        {
           
            GameEntry.Event.Subscribe(SoldierNodeChangeEventArgs.EventId, OnEnemyNodeChanges);
            GameEntry.Event.Subscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUIFormSuccess);
            GameEntry.Event.Subscribe(CastSpellEventArgs.EventId, OnCastSpell);
            GameEntry.Event.Subscribe(UpdateSliderEventArgs.EventId, OnUpdateSlider);
            GameEntry.Event.Subscribe(ClearLineUpEventArgs.EventId, OnClearLineUp);
            // The "Spell" group is looked up once here and used later by CleanSpell to hide every
            // spell entity.
            m_SpellGroup = GameEntry.Entity.GetEntityGroup("Spell");
        }


        public virtual void Initialize()
        {
            m_Pos = new List<pos>();

            // Current level number from settings; only data rows with this LevelId spawn soldiers,
            // and every matching row contributes its Count.
            int levelCount = GameEntry.Setting.GetInt("Setting.LevelCount");//当前关卡

            // Only the bot sums are reset here; the player sums are reset by ClearLineUp events
            // and by ClearSoldierEntity.
            totalBotHP =0;
            currentBotHP =0;
            //关卡怪物生成
            //生成关卡数据
            IDataTable<DRLevel> levelDataTable = GameEntry.DataTable.GetDataTable<DRLevel>();
            DRLevel[] level = levelDataTable.GetAllDataRows();
            foreach (DRLevel item in level)
            {
                if (item.LevelId == levelCount)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        //生成随机坐标
                        pos p =  RandomPos();
                        //去重
                        if(m_Pos.Count == 0)
                        {
                            m_Pos.Add(p);
                        }
                        // Rerolls until the cell is absent from m_Pos, then records it, so each
                        // soldier of this round gets its own cell.
                        while (CheckDuplicate(p))
                        {
                            p = RandomPos(); 
                        }
                        m_Pos.Add(p);

                       

                        // Cell (x, y) maps to world x = 3 + 0.4x and z = -8.5 + 0.6y; for example
                        // cell (2, 3) gives (3.8, 0.08, -6.7). Bots face -90 degrees around y at
                        // 0.3 scale.
                        GameEntry.Entity.ShowStickman(new SoldierData(GameEntry.Entity.GenerateSerialId(), item.SoldierId, CampType.Bot)
                        {
                            Position = new Vector3(3f + 0.4f * p.x, 0.08f, -8.5f + 0.6f * p.y),
                            Rotation = Quaternion.Euler(new Vector3(0, -90, 0)),
                            Scale = new Vector3(0.3f, 0.3f, 0.3f)
                        });
                        
                    }
                }
            }

            // Nodes are read right after the spawn calls; IsGameStart is set last so node-change
            // handling starts only after setup.
            m_EnemyNodes = GameEntry.DataNode.GetNode("BotSoldiers").GetAllChild();
            m_PlayerNodes = GameEntry.DataNode.GetNode("PlayerSoldiers").GetAllChild();

            IsGameStart = true;
        }

        private pos RandomPos()
        {
            pos p;
            // Integer Random.Range excludes its upper bound, so x runs from 0 to 5 and y from 0 to
            // 4.
            p.x = Random.Range(0, 6);
            p.y = Random.Range(0, 5);
            return p;
        }

        private bool CheckDuplicate(pos p)
        {
            // Linear scan comparing both coordinates against each taken cell.
            foreach (var item in m_Pos)
            {
                if(item.x == p.x && item.y == p.y)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirrors the constructor's subscriptions so the handlers stop receiving events after the
        /// round.
        /// </summary>
        public virtual void Shutdown()
        {
            GameEntry.Event.Unsubscribe(SoldierNodeChangeEventArgs.EventId, OnEnemyNodeChanges);
            GameEntry.Event.Unsubscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            GameEntry.Event.Unsubscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUIFormSuccess);
            GameEntry.Event.Unsubscribe(CastSpellEventArgs.EventId, OnCastSpell);
            GameEntry.Event.Unsubscribe(UpdateSliderEventArgs.EventId, OnUpdateSlider);
            GameEntry.Event.Unsubscribe(ClearLineUpEventArgs.EventId, OnClearLineUp);
        }

        public virtual void Update(float elapseSeconds, float realElapseSeconds)
        {

        }


        private void OnClearLineUp(object sender, GameFramework.Event.GameEventArgs e)
        {
            // Resets both player sums so the soldiers shown next rebuild the player total from
            // zero.
            currentPlayerHP = 0;
            totalPlayerHP = 0;
        }

        private void OnUpdateSlider(object sender, GameFramework.Event.GameEventArgs e)
        {
            UpdateSliderEventArgs args = e as UpdateSliderEventArgs;

            // Adds the event's value to that side's current HP and sends current/total to the HUD;
            // for example total 200, current 200 and value -50 give 150 and a ratio of 0.75. Every
            // camp other than Player counts as bot.
            if (args.campType == CampType.Player)
            {
                currentPlayerHP += args.value;
                m_HUDForm.UpdateSlider(args.campType, currentPlayerHP / totalPlayerHP);
            }

            else
            {
                currentBotHP += args.value;
                m_HUDForm.UpdateSlider(args.campType, currentBotHP / totalBotHP);
            }
                
        }
        private void OnOpenUIFormSuccess(object sender, GameFramework.Event.GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs args = e as OpenUIFormSuccessEventArgs;
            // Only a form whose logic is HUDForm is kept; other forms opening leave the reference
            // as it was.
            if(args.UIForm.Logic is HUDForm)
            {
                m_HUDForm = args.UIForm.Logic as HUDForm;
            }
        }

        private void OnShowEntitySuccess(object sender, GameFramework.Event.GameEventArgs e)
        {
            ShowEntitySuccessEventArgs args = e as ShowEntitySuccessEventArgs;
            // The logic type must equal SoldierLogic exactly, so entities with a derived logic
            // type are not counted.
            if(args.EntityLogicType == typeof(SoldierLogic))
            {
                // Reads the soldier's data through the SoldierLogic component on the shown
                // GameObject; the Bot camp adds to the bot sums and every other camp to the player
                // sums.
                tmpSoldierData = (args.Entity.Handle as GameObject).GetComponent<SoldierLogic>().Data;

                

                 if(tmpSoldierData.Camp == CampType.Bot)
                {
                    totalBotHP += tmpSoldierData.Hp;
                    currentBotHP += tmpSoldierData.Hp;
                }
                 else
                {
                    totalPlayerHP += tmpSoldierData.Hp;
                    currentPlayerHP += tmpSoldierData.Hp;
                }
                     
            } 
        }
        /// <summary>
        /// 响应敌人节点变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEnemyNodeChanges(object sender, GameFramework.Event.GameEventArgs e)
        {
            // Ignored outside a running round, which also keeps GameOver from firing again after
            // the first one.
            if (IsGameStart)
            {
                //更新敌人节点
                m_EnemyNodes = GameEntry.DataNode.GetNode("BotSoldiers").GetAllChild();
                m_PlayerNodes = GameEntry.DataNode.GetNode("PlayerSoldiers").GetAllChild();
            
                // Bots are checked first, so if both sides empty at the same time the round counts
                // as a player win.
                if (m_EnemyNodes.Length == 0)
                {
                    GameEntry.Event.Fire(this, new GameOverEventArgs(true));
                    IsGameStart = false;
                    // Spells still active are hidden once the round ends, whichever side won.
                    CleanSpell();
                }
                else if(m_PlayerNodes.Length == 0)
                {
                    GameEntry.Event.Fire(this, new GameOverEventArgs(false));
                    IsGameStart = false;
                    CleanSpell();
                }
            }
           
        }

        private void OnCastSpell(object sender, GameFramework.Event.GameEventArgs e)
        {
            CastSpellEventArgs args = e as CastSpellEventArgs;
            //调整技能的y值，让技能落在台阶上
            Vector3 castPos = new Vector3(args.Position.x, 0.1f, args.Position.z);
            // Each spell type gets its own entity data with a fixed type id and a fresh serial id;
            // a type with no case here shows nothing.
            switch (args.SpellType)
            {
                case SpellType.Heal:
                    {
                        GameEntry.Entity.ShowHeal(new HealData(GameEntry.Entity.GenerateSerialId(), 301)
                        {
                            Position = castPos,
                            Rotation = Quaternion.Euler(new Vector3(90, 0, 0)),
                        });
                    }break;
                case SpellType.Tornado:
                    {
                        GameEntry.Entity.ShowTornado(new TornadoData(GameEntry.Entity.GenerateSerialId(), 302)
                        {
                            Position = castPos,
                            Rotation = Quaternion.Euler(new Vector3(-90, 0, 0)),
                        });
                    }break;
                case SpellType.Shield:
                    {
                        // The shield sits 0.38 above the cast height, giving y = 0.48, and is
                        // scaled to 0.3 with no rotation set.
                        GameEntry.Entity.ShowShield(new ShieldData(GameEntry.Entity.GenerateSerialId(), 303)
                        {
                            Position = castPos + Vector3.up*0.38f,
                            Scale = Vector3.one * 0.3f,
                        });
                    }break;
                case SpellType.Summon:
                    {
                        GameEntry.Entity.ShowSummon(new SummonData(GameEntry.Entity.GenerateSerialId(), 304)
                        {
                            Position = castPos,
                            Rotation = Quaternion.Euler(new Vector3(90, 0, 0)),
                            Scale = Vector3.one * 0.3f,
                        });
                    }break;
            }
        }

        private void CleanSpell()
        {
            // Hides every entity currently in the Spell group by its id.
            foreach (var e in m_SpellGroup.GetAllEntities())
            {
                GameEntry.Entity.HideEntity(e.Id);
            }
        }
        /// <summary>
        /// Clearing IsGameStart first makes OnEnemyNodeChanges ignore any node change raised while
        /// soldiers are cleared.
        /// </summary>
        public void ClearSoldierEntity()
        {
            //将当前的敌方和玩家士兵实体移除
            IsGameStart = false;

            // Fresh node lists are fetched so soldiers added since the last change are included;
            // each node holds a VarTransform whose Transform carries the SoldierLogic that gets
            // cleared.
            m_EnemyNodes = GameEntry.DataNode.GetNode("BotSoldiers").GetAllChild();
            m_PlayerNodes = GameEntry.DataNode.GetNode("PlayerSoldiers").GetAllChild();

            foreach (var node in m_EnemyNodes)
            {
                tmpTransform = node.GetData<VarTransform>().GetValue() as Transform;

                tmpTransform.GetComponent<SoldierLogic>().Clear();

            }
            foreach (var node in m_PlayerNodes)
            {
                tmpTransform = node.GetData<VarTransform>().GetValue() as Transform;

                tmpTransform.GetComponent<SoldierLogic>().Clear();
            }

            // All four HP sums return to zero, so the next round's shown soldiers rebuild the
            // totals from scratch.
            totalBotHP = 0;
            totalPlayerHP = 0;
            currentBotHP = 0;
            currentPlayerHP = 0;
        }
    }
}
