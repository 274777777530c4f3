/*
 * Keeps the device screen from sleeping while the effect is active and returns the timeout to the
 * system setting on reset.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    class TurnOffStandbyEffect : BaseEffect
    {

        protected override void EffectExecute()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        public override void ResetAndDeactivate()
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            base.ResetAndDeactivate();
        }
    }
}
