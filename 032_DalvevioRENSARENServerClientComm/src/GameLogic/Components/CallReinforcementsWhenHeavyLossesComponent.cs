/*
 * Arms a reinforcement call once the allied value falls to half of the highest value seen so far,
 * and that peak is saved.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class CallReinforcementsWhenHeavyLossesComponent : ACallReinforcementsComponent
    {
        [IncludeInSavegame]
        public float UnitStrength { get; set; }

        public override object Instantiate()
        {
            return new CallReinforcementsWhenHeavyLossesComponent();
        }

        public override bool CheckCondition(float allies)
        {
            UnitStrength = Math.Max(allies, UnitStrength);
            // With a peak of 10, allies 5 arms (5 <= 5) and allies 6 does not; a higher value only
            // raises the peak.
            Armed = allies <= UnitStrength / 2;
            return Armed;
        }

        public override void ResetPause()
        {
            Pause = 2;
        }
    }
}
