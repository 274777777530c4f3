/*
 * Carries an aiming flag for an entity and turns it into an aiming visualization item. It
 * overrides only CreateVisualizationItem and none of the state-change methods, so in this type the
 * flag reaches nothing but the visualization factory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using System.Diagnostics.CodeAnalysis;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetAimingCalculationResult : ACalculationResult
    {
        private readonly bool mIsAiming;

        public SetAimingCalculationResult(Entity entity, bool isAiming)
                : base(entity)
        {
            mIsAiming = isAiming;
        }

        #region Overrides of CalculationResult

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
             // Target is the entity given to the base constructor, and the flag goes to the
             // factory exactly as it was passed to this result's constructor.
             return visualizationItemFactory.CreateSetAimingVisualization(Target, mIsAiming);
        }

        #endregion
    }
}
