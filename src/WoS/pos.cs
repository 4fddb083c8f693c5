/*
 * Mutable value type holding an integer x, y pair.
 */
using UnityEngine;

namespace WoS
{
    public struct pos
    {
        public int x;
        public int y;
    }
}
