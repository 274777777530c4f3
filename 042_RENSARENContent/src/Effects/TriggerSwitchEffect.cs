/*
 * Fires the next event name from EventPerTrigger on each execution, advancing one slot per call
 * and skipping empty names.
 */
using UnityEngine;
using Dalvevio.Unity.Timelines.Interfaces;

namespace RENSAREN.Content.Effects
{
    class TriggerSwitchEffect : BaseEffect
    {
        public string[] EventPerTrigger;
        public bool loop;

        private int TriggerCount;
        protected override void EffectExecute()
        {
            // With three entries and loop set, calls fire slots 0, 1, 2 and then 0 again; without
            // loop, every call after the third does nothing.
            if (TriggerCount >= EventPerTrigger.Length)
            {
                if (loop) TriggerCount = 0;
                else return;
            }
            if (EventPerTrigger.Length == 0) return;

            if (EventPerTrigger[TriggerCount] != string.Empty)
                OwningTimeline.FireEvent(EventPerTrigger[TriggerCount]);
            TriggerCount++;
        }
    }
}
