/*
 * Creates the stored mercenary and puts it on the player's team, then resumes one spawn trigger
 * and captures the visuals that evaluating it produces. ApplyLogicStateChanges must run before
 * CreateVisualizationItem, because the created entity and the captured trigger visuals are kept in
 * fields for that later call. The entity gets loot chosen by its template id, is moved to the
 * campaign entity's stage and registered as a player agent, and the campaign's stored template id
 * is cleared.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AddLastMercenaryToTeamCalculationResult : ACalculationResult
    {
        private readonly int mTemplateId;

        /// <summary>
        /// Set only by ApplyLogicStateChanges; CreateVisualizationItem reads it for the greeting
        /// dialogue.
        /// </summary>
        private Entity mEntity;

        /// <summary>
        /// Stays null unless a free spawn manager was found and its trigger was evaluated.
        /// </summary>
        private IVisualizationQueue mVisualizationItem;

        public AddLastMercenaryToTeamCalculationResult(Entity target, int templateId)
          : base(target)
        {
            mTemplateId = templateId;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Creation runs inside its own collector scope whose queue is never fetched, unlike
            // the trigger scope further down.
            using (new VisualizationItemCollector(gameworldInstance))
            {
                mEntity = gameworldInstance.EntityFactory.CreateEntityFromTemplateId(mTemplateId);
            }

            int inventoryId = 0;
            // Each of the six listed template ids maps to its own loot inventory id, and every
            // other template falls back to one shared inventory id.
            switch (mTemplateId)
            {
                case 720996:
                    inventoryId = 1900814;
                    break;
                case 720998:
                    inventoryId = 1900815;
                    break;
                case 720997:
                    inventoryId = 1900816;
                    break;
                case 720999:
                    inventoryId = 1900817;
                    break;
                case 721001:
                    inventoryId = 1900818;
                    break;
                case 721002:
                    inventoryId = 1900819;
                    break;
                default:
                    inventoryId = 1900559;
                    break;
            }

            gameworldInstance.MetaSystemsContext.InventorySystem.RollLootAndCreateItems(mEntity, inventoryId);

            gameworldInstance.MetaSystemsContext.EntitySystem.MoveToStageOfEntity(mEntity, gameworldInstance.CampaignEntity);
            // Registration happens before the spawn search, so the new entity counts among the
            // player agents there if it already has a position component.
            gameworldInstance.AgentEntityQueue.AddPlayerAgentEntity(mEntity);

            if (gameworldInstance.CampaignEntity.TryGetComponent(out StatusValueContainer campaignStatusValues))
            {
                // Clearing the stored id makes AddLastMercenaryToTeamCalculation return null until
                // a new id is stored.
                campaignStatusValues.SetUnmodifiedValue(StatusValueIdentifier.LastMercenaryTemplateId, 0);
            }

            if (mEntity.TryGetComponent(out StatusValueContainer statusValues))
            {
                statusValues.SetUnmodifiedValue(StatusValueIdentifier.TurnActivationsMax, 10);
            }

            // A null id means that no tagged spawn manager exists or that all of them are
            // occupied, and in that case no trigger runs.
            var triggerSeting = FindNonOccupiedSpawnManagerWithTag(gameworldInstance, 3080193);
            if (triggerSeting != null)
            {
                using (var collector = new VisualizationItemCollector(gameworldInstance))
                {
                    // The trigger is resumed before it is evaluated for the simulation start phase
                    // in an environment context, and the collector's queue is fetched inside the
                    // using block, before disposal.
                    gameworldInstance.TriggerSystem.ResumeTriggerOperation(triggerSeting);
                    gameworldInstance.TriggerSystem.Evaluate(Gameworld.Trigger.TurnPhase.SimulationStart, RuntimeTriggerContext.CreateEnvironmentContext(gameworldInstance));
                    mVisualizationItem = collector.FetchVisualizationQueue();
                }
            }

            return LogicStateResult.Continue;
        }

        /// <summary>
        /// The greeting dialogue is placed at the new entity's grid position and comes before the
        /// captured trigger visuals in the queue.
        /// </summary>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return new VisualizationQueue("")
            {
                visualizationItemFactory.CreateDialogueVisualizationItem(mEntity, mEntity.GetAgentGridPosition(), Target, "WorldMap/Events/LastMercGreeting", string.Empty),
                mVisualizationItem
            };
        }

        /// <summary>
        /// Returns the id of the first tagged spawn manager, in IdentifiableSpawnManagers order,
        /// whose rounded center of gravity matches no player agent's grid position. Math.Round
        /// rounds halves to even, so a center of (2.5, 3.5) becomes (2, 4).
        /// </summary>
        private string FindNonOccupiedSpawnManagerWithTag(IGameworldInstance gameworldInstance, int tag)
        {
            var spawnManager = gameworldInstance.LevelInformations.IdentifiableSpawnManagers.Where(a => a.HasTag(tag)).ToList();
            var playerCoordinates = gameworldInstance.MetaSystemsContext.EntitySystem
                .GetEntitiesWithComponent<IsPlayerAgentComponent>()
                .Select(entity => new { entity, positionComponent = entity.GetComponent<IPositionComponent>() })
                .Where(a => a.positionComponent != null)
                .Select(a => a.positionComponent.GridPosition)
                .ToArray();
            foreach (var triggerSetting in spawnManager)
            {
                var triggerSettingsPosition = new IntVector2D((int)System.Math.Round(triggerSetting.CenterOfGravity.X), (int)System.Math.Round(triggerSetting.CenterOfGravity.Y));
                if (!playerCoordinates.Contains(triggerSettingsPosition))
                {
                    return triggerSetting.Id;
                }
            }

            return null;
        }
    }
}
