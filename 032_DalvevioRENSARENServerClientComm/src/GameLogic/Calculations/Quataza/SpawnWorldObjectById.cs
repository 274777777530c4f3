/*
 * Spawns a world object at the activity's target position, using the trigger activity context of
 * the source workspace. The calculation stores a template id and adds a source result carrying it.
 * The result can instead be built around an existing entity. When applied, a null entity means a
 * new object is created from the template id; otherwise the given entity itself is spawned. The
 * result produces no visualization.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SpawnWorldObjectFromTemplateIdCalculation : ASourceCalculation
    {
        public int TemplateId { get; set; }

        [UsedImplicitly]
        public SpawnWorldObjectFromTemplateIdCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var calculationResult = new SpawnWorldObjectCalculationResult(TemplateId, activityContext.TargetPosition,
                activityContext.SourceWorkspace.TriggerActivityContext);
            activityContext.ResultBuilder.AddSourceResult(calculationResult);
        }
    }

    public class SpawnWorldObjectCalculationResult : ICalculationResult
    {
        private readonly IntVector2D mPosition;
        private readonly int mTemplateId;
        private readonly Entity mEntity;

        private readonly ITriggerActivityContext mTriggerActivityContext;

        /// <summary>
        /// Leaves mTemplateId at 0, so a null entity passed here falls back to creating from
        /// template id 0.
        /// </summary>
        public SpawnWorldObjectCalculationResult(Entity entity, IntVector2D position, ITriggerActivityContext triggerActivityContext)
        {
            mPosition = position;
            mEntity = entity;
            mTriggerActivityContext = triggerActivityContext;
        }

        /// <summary>
        /// Leaves mEntity null, which selects the create-from-template path in
        /// ApplyLogicStateChanges.
        /// </summary>
        public SpawnWorldObjectCalculationResult(int templateId, IntVector2D position, ITriggerActivityContext triggerActivityContext)
        {
            mTemplateId = templateId;
            mPosition = position;
            mTriggerActivityContext = triggerActivityContext;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (mEntity == null)
            {
                gameworldInstance.EntityService.CreateFromTemplateAndSpawnWorldObject(mTemplateId, mPosition, mTriggerActivityContext);
            }
            else
            {
                gameworldInstance.EntityService.SpawnWorldObject(mEntity, mPosition, mTriggerActivityContext);
            }

            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return null;
        }
    }
}
