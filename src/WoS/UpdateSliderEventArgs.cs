/*
 * Event carrying an HP change and the camp it belongs to; GameLogic adds value to that side's
 * current HP and refreshes the HUD slider with the new ratio.
 */
using UnityEngine;

namespace WoS
{
    public class UpdateSliderEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(UpdateSliderEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public float value;
        public CampType campType;

        public override void Clear()
        {

        }

        public UpdateSliderEventArgs(float sliderValue, CampType ct)
        {
            value = sliderValue;
            campType = ct;
        }


    }
}
