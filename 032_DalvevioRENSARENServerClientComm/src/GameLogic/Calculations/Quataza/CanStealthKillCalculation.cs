/*
 * Sets the activity's CanStealthKill flag to a serialized, fixed value, replacing whatever was
 * there. CanWeaponStealthKillCalculation writes the same flag from the weapon instead, so
 * whichever of the two runs last decides it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using JsonFx.Json;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class CanStealthKillCalculation : ASourceCalculation
    {
        #region Serialized

        public bool CanStealthKill { get; set; }

        #endregion

        #region Constructors

        [UsedImplicitly]
        public CanStealthKillCalculation()
        {
        }

        #endregion


        #region Public methods
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.CanStealthKill = CanStealthKill;
        }
        #endregion

    }
}
