/*
 * Spawn data for the stickman model shown in the menu group, carrying only EntityData's id and
 * type id.
 */
namespace WoS
{
    public class ModelData : EntityData
    {
        public ModelData(int entityId, int typeId) 
            : base(entityId, typeId)
        {
        }
    }
}
