/*
 * Spawn data for an effect entity that adds nothing to EntityData's id and type id.
 */
namespace WoS
{
    public class EffectData : EntityData
    {
        public EffectData(int entityId, int typeId)
            : base(entityId, typeId)
        {
        }
    }
}
