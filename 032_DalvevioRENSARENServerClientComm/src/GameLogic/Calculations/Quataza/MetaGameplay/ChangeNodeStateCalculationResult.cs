/*
 * Applies the base class's state change unchanged and extends its feedback. The world map node is
 * updated first, then whatever visualization the base class produces follows.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class ChangeNodeStateCalculationResult : ChangeStateCalculationResult
    {
        public ChangeNodeStateCalculationResult(Entity target, StateComponent component, int newStateId) : base(target,
            component, newStateId)
        {
        }

        #region Overrides of ACalculationResult

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            // The base visualization may be null. It is appended after the node update only when
            // it exists, so the node refresh always comes first.
            var baseResult = base.CreateVisualizationItem(visualizationItemFactory);
            var visualizationQueue = new VisualizationQueue()
                .Then(visualizationItemFactory.CreateWorldMapNodeUpdateVisualizationItem(Target));

            if (baseResult != null)
            {
                visualizationQueue.Then(baseResult);
            }

            return visualizationQueue;
        }

        #endregion
    }
}
