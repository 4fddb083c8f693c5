/*
 * The UI layer's name and its id, looked up once through LayerMask on first use.
 */
using UnityEngine;

namespace WoS
{
    public static partial class Constant
    {
        public static class Layer
        {
            public const string UILayerName = "UI";

            public static readonly int UILayerId = LayerMask.NameToLayer(UILayerName);
        }
    }
}
