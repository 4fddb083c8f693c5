/*
 * Lays out a grid of 5 by 6 = 30 slot entities when initialized, each tagged with its column and
 * row.
 */
using UnityEngine;

namespace WoS
{
    public class MenuLogic
    {
        public MenuLogic()
        {

        }

        public void Initialize()
        {
            for (int i = 0; i < 5; i++)
            {
                // Slot (i, j) sits at x = -1.5 + 0.4i and z = -8.5 + 0.5j; for example (4, 5)
                // gives (0.1, 0.1, -6.0).
                for (int j = 0; j < 6; j++)
                    GameEntry.Entity.ShowSlot(new SlotData(GameEntry.Entity.GenerateSerialId(), 1, i, j)
                    {
                        Position = new Vector3(-1.5f+0.4f*i, 0.1f, -8.5f + 0.5f * j),
                        Rotation =  Quaternion.Euler(Vector3.zero)
                    });
            }
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {

        }
    }
}
