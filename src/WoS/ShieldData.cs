/*
 * Spawn data for a shield spell that adds nothing to the duration and hide time read by SpellData.
 */
using UnityEngine;

namespace WoS
{
    public class ShieldData : SpellData
    {
        public ShieldData(int entityId, int typeId)
            : base(entityId, typeId)
        {
        }
    }
}
