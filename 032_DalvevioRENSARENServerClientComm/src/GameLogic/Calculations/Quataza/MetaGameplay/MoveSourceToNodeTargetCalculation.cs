using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Will move the source to the target GraphNode.
    /// </summary>
    public class MoveSourceToNodeTargetCalculation : ASourceCalculation
    {
        /// <summary>
        /// Will stop movement if AI and no connection is found
        /// </summary>
        public bool RequiresNodeConnection { get; set; } = true;

        [UsedImplicitly]
        public MoveSourceToNodeTargetCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // The source is moved to the entity chosen by target selection.
            activityParameters.ResultBuilder.AddSourceResult(new MoveToNodeTargetCalculationResult(activityParameters.Source, activityParameters.EntityForTargetSelection, RequiresNodeConnection));
        }
    }
}
