/*
 * Extension methods on the framework's EntityComponent that link its entities to the game's Entity
 * logic class. Each typed Show method picks a logic type and an entity group name, then calls the
 * private ShowEntity. ShowEntity looks up the data's TypeId in the DREntity table to get the asset
 * name, then shows the entity with the data as userData. GetGameEntity, HideEntity and
 * AttachEntity convert between a framework entity and its logic. GenerateSerialId hands out ids
 * from one static counter.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    // 实体功能扩展.
    public static class EntityExtension
    {
        private static int s_SerialId = 0; // 序列编号

        /// <summary>
        /// Returns null when no entity has this id. Otherwise it casts the entity's Logic to the
        /// game's Entity, which throws InvalidCastException if the logic is of another type.
        /// </summary>
        public static Entity GetGameEntity(this EntityComponent entityComponent, int entityId)
        {
            UnityGameFramework.Runtime.Entity entity = entityComponent.GetEntity(entityId);
            if (entity == null)
            {
                return null;
            }

            return (Entity)entity.Logic;
        }

        // 隐藏实体.
        public static void HideEntity(this EntityComponent entityComponent, Entity entity)
        {
            // Passes the framework entity that the logic exposes through its Entity property.
            entityComponent.HideEntity(entity.Entity);
        }

        // 附加实体.
        public static void AttachEntity(this EntityComponent entityComponent, Entity entity, int ownerId, string parentTransformPath = null, object userData = null)
        {
            entityComponent.AttachEntity(entity.Entity, ownerId, parentTransformPath, userData);
        }

        // 显示实体.
        private static void ShowEntity(this EntityComponent entityComponent, System.Type logicType, string entityGroup, EntityData data)
        {
            // Null data is only logged as a warning, so nothing is shown and the caller gets no
            // exception.
            if (data == null)
            {
                GameFramework.Log.Warning("Data is invalid.");
                return;
            }

            var drEntity = GameEntry.DataTable.GetDataTable<DREntity>();
            DREntity row = drEntity.GetDataRow(data.TypeId);
            // A TypeId with no table row is also logged and skipped rather than thrown.
            if (row == null)
            {
                GameFramework.Log.Warning("Can not load entity id '{0}' from data table.", data.TypeId.ToString());
                return;
            }

            // data.Id becomes the shown entity's id, and data itself goes on as userData, which
            // the logic receives in OnShow; for example, ArrowLogic casts it back to ArrowData.
            entityComponent.ShowEntity(data.Id, logicType, AssetUtility.GetEntityAsset(row.AssetName), entityGroup, data);
        }

        // 显示插槽实体.
        public static void ShowSlot(this EntityComponent entityComponent, SlotData data)
        {
            ShowEntity(entityComponent, typeof(SlotLogic), "Slots", data);
        }

        // 显示火柴人实体.
        public static void ShowStickman(this EntityComponent entityComponent, SoldierData data)
        {
            // Player and bot soldiers share SoldierLogic but go into different entity groups. Any
            // camp other than Player goes to the bot group.
            if (data.Camp == CampType.Player)
            {
                ShowEntity(entityComponent, typeof(SoldierLogic), "PlayerStickman", data);
            }

            else
            {
                ShowEntity(entityComponent, typeof(SoldierLogic), "BotStickman", data);
            }

        }
        
        // 展示角色实体.
        public static void ShowModel(this EntityComponent entityComponent, ModelData data)
        {
            ShowEntity(entityComponent, typeof(ModelLogic), "MenuStickman", data);
        }
        

        // 显示箭头.
        public static void ShowArrow(this EntityComponent entityComponent, ArrowData data)
        {
            ShowEntity(entityComponent, typeof(ArrowLogic), "Arrows", data);
        }

        // 显示Canvas
        public static void ShowSoldierCanvas(this EntityComponent entityComponent, SoldierCanvasData data)
        {
            ShowEntity(entityComponent, typeof(SoldierCanvasLogic), "SoldierCanvas", data);
        }

        // 展示治疗术
        public static void ShowHeal(this EntityComponent entityComponent, HealData data)
        {
            ShowEntity(entityComponent, typeof(HealLogic), "Spell", data);
        }

        /// <summary>
        /// Heal, tornado, shield and summon entities all share the Spell group and differ only in
        /// their logic type and data.
        /// </summary>
        public static void ShowTornado(this EntityComponent entityComponent, TornadoData data)
        {
            ShowEntity(entityComponent, typeof(TornadoLogic), "Spell", data);
        }

        public static void ShowShield(this EntityComponent entityComponent, ShieldData data)
        {
            ShowEntity(entityComponent, typeof(ShieldLogic), "Spell", data);
        }

        public static void ShowSummon(this EntityComponent entityComponent, SummonData data)
        {
            ShowEntity(entityComponent, typeof(SummonLogic), "Spell", data);
        }

        /// <summary>
        /// Effects get a group of their own; EffectLogic hides each one three seconds after it is
        /// shown.
        /// </summary>
        public static void ShowEffect(this EntityComponent entityComponent, EffectData data)
        {
            ShowEntity(entityComponent, typeof(EffectLogic), "Effect", data);
        }

        // 生成实体的序列编号.
        public static int GenerateSerialId(this EntityComponent entityComponent)
        {
            // Decrements before returning, so the first call gives -1, then -2, -3 and so on. The
            // count is in a static field, so it runs on across every EntityComponent and is never
            // reset here.
            return --s_SerialId;
        }
    }
}
