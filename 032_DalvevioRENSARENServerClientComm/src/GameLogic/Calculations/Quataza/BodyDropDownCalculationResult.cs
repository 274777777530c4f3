/*
 * Drops a carried body onto a grid cell and later describes that drop for visualization.
 * ApplySingleStateChange asks the carry system to release the source's carried entity, moves it to
 * the target cell and records what happened in fields. CreateVisualizationItem reads those fields
 * afterwards, so it must run after the state change. If nothing was carried, only the
 * visualization items collected during the step are returned, or null.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BodyDropDownCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
        private readonly global::RENSAREN.Core.Compatibility.Math.IntVector2D mTargetPosition;
        private Entity mCarriedEntity;
        private bool mCreateVisualizationItems;
        private IVisualizationQueue mVisualizationItem;
        private global::RENSAREN.Core.Compatibility.Math.Vector3D mWorldCoordinates;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        public BodyDropDownCalculationResult(Entity source, Entity target, global::RENSAREN.Core.Compatibility.Math.IntVector2D targetPosition) : base(target)
        {
            mSource = source;
            mTargetPosition = targetPosition;
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The collector gathers visualization items raised while the state changes inside this
            // block, such as those from the move. FetchVisualizationQueue hands them over before
            // the collector is disposed.
            using (var tempAnimationSection = new VisualizationItemCollector(gameworldInstance))
            {
                var carryBodySystem = gameworldInstance.Get<ICarryBodySystem>();
                mCarriedEntity = carryBodySystem.RemoveCarriedEntity(mSource);
                if (mCarriedEntity != null)
                {
                    // World coordinates are computed from the target cell and the runtime grid and
                    // stored for the drop animation, which needs a 3D point rather than a cell.
                    mWorldCoordinates = LosWorldPosition.PositionToVector3D(mTargetPosition, gameworldInstance.RuntimeGrid);
                    gameworldInstance.LocomotionSystem.MoveEntity(mCarriedEntity, mTargetPosition, true);
                    mCreateVisualizationItems = true;
                }
                mVisualizationItem = tempAnimationSection.FetchVisualizationQueue();
            }
            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The queue is created on demand. If a body was dropped, it first updates the body's
            // visual state and then plays the drop animation from the source to the stored point.
            // The collected items are appended after that.
            IVisualizationQueue visualizationQueue = null;
            if (mCreateVisualizationItems)
            {
                visualizationQueue = visualizationQueue ?? new VisualizationQueue("");
                visualizationQueue =
					visualizationQueue
					.Then(visualizationItemFactory.CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(mCarriedEntity))
                    .Then(visualizationItemFactory.CreateBodyDropDownVisualizationItem(mSource, mCarriedEntity, mWorldCoordinates));
            }
            if (mVisualizationItem != null)
            {
                visualizationQueue = visualizationQueue ?? new VisualizationQueue("");
                visualizationQueue = visualizationQueue.Then(mVisualizationItem);
            }
            // Null when no body was carried and no items were collected, so nothing is queued for
            // this result.
            return visualizationQueue;
        }
    }
}
