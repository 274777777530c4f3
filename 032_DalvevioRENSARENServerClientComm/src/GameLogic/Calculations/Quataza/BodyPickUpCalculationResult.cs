/*
 * Has the source entity pick up the target body, then describes that for visualization.
 * ApplySingleStateChange removes the target from the grid, attaches a CarriedEntityComponent
 * naming it to the source and sets a flag. CreateVisualizationItem checks that flag, so it must
 * run after the state change. A source that cannot act leaves the flag unset, and then no
 * visualization is produced.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BodyPickUpCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
        private bool mCreateVisualizationItems;
        private IVisualizationQueue mVisualizationItem;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        public BodyPickUpCalculationResult(Entity source, Entity target) : base(target)
        {
            mSource = source;
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // A source that is dead, despawned or unconscious cannot pick anything up. Returning
            // early leaves mCreateVisualizationItems false, so CreateVisualizationItem returns
            // null.
            if (mSource.IsAgentDeadOrDespawned() || mSource.IsAgentUnconscious())
            {
                return ControlFlowResult.Continue;
            }
            using (var tempAnimationSection = new VisualizationItemCollector(gameworldInstance))
            {
                // Deactivating the position components and then updating the runtime grid takes
                // the body off its cell. The grid update must follow the deactivation so the grid
                // sees the body as gone.
                entitySystem.DeactivateComponents<IPositionComponent>(Target);
                gameworldInstance.RuntimeGrid.Update(Target);
                mVisualizationItem = tempAnimationSection.FetchVisualizationQueue();
                entitySystem.AddComponent(mSource, new CarriedEntityComponent{Entity = Target});
            }
            mCreateVisualizationItems = true;
            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
			// Order in the queue: the pick-up animation from source to target, then the target's
			// visual state update, then any items collected during the state change.
			var visualizationQueue = new VisualizationQueue("")
                .Then(visualizationItemFactory.CreateBodyPickUpVisualizationItem(mSource, Target))
                .Then(visualizationItemFactory.CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(Target));
            if (mVisualizationItem != null)
            {
                visualizationQueue.Then(mVisualizationItem);
            }
            return mCreateVisualizationItems ? visualizationQueue : null;
        }
    }
}
