/*
 * Queues a change of one status value on the gameworld's environment entity, then applies it and
 * turns it into visualization. The calculation only packs StatusValueId and Delta into a result
 * attached to the activity source. The result's ApplyLogicStateChanges looks up the environment
 * entity's StatusValueContainer, applies the delta through the StatusValueSystem, and stores the
 * returned modification and the entity. CreateVisualizationItem reads those two fields, so it
 * yields an empty queue unless ApplyLogicStateChanges ran first and found the value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyGameworldStatusValueCalculation : ASourceCalculation
    {
        public int StatusValueId { get; set; }
        public int Delta { get; set; }

        [UsedImplicitly]
        public ModifyGameworldStatusValueCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // The result is registered under the source entity, yet the change it carries lands on
            // the environment entity.
            activityContext.ResultBuilder.AddEntityResult(activityContext.Source, new ModifyGameworldStatusValueCalculationResult(StatusValueId, Delta));
        }
    }


    public class ModifyGameworldStatusValueCalculationResult : ICalculationResult
    {
        /// <summary>
        /// Stays null until ApplyLogicStateChanges applies a delta, and null means there is nothing
        /// to visualize.
        /// </summary>
        private StatusValueModification mEnvironmentModification;
        private Entity mEnvironmentEntity;

        public int StatusValueId { get; }
        public int Delta { get; }

        public ModifyGameworldStatusValueCalculationResult(int statusValueId, int delta)
        {
            StatusValueId = statusValueId;
            Delta = delta;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // A queue is returned even when nothing was modified, so callers always get an item.
            var result = new VisualizationQueue("");
            if (mEnvironmentModification != null)
            {
                result.Enqueue(visualizationItemFactory.CreateGameworldStatusValueUpdate(mEnvironmentModification, mEnvironmentEntity));
            }

            return result;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var stateValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
            StatusValueContainer statusValueContainer;
            if(gameworldInstance.EnvironmentEntity.TryGetComponent(out statusValueContainer))
            {
                // An id the container lacks is skipped silently, while a missing container is
                // logged below.
                if(!statusValueContainer.DoesContain(StatusValueId))
                    return LogicStateResult.Continue;
                mEnvironmentModification = stateValueSystem.ApplyDelta(gameworldInstance.EnvironmentEntity, StatusValueId, Delta);
                mEnvironmentEntity = gameworldInstance.EnvironmentEntity;
            }
            else
            {
                // Only logs; the method still returns Continue, so the activity goes on without
                // any change.
                Logger.Default.Error($"{nameof(ModifyGameworldStatusValueCalculationResult)}, {nameof(ApplyLogicStateChanges)}: {nameof(StatusValueContainer)} not found on {nameof(gameworldInstance.EnvironmentEntity)}!");
            }

            return LogicStateResult.Continue;
        }
    }
}
