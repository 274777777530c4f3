/*
 * Applies a recruitment. Each entity in the stored sequence is moved onto the campaign entity's
 * stage and, if it has a control state, switched to the player-controlled state. On the visual
 * side, one add-to-party item is queued per entity. ApplyLogicStateChanges and
 * CreateVisualizationItem both enumerate the same stored sequence, so a deferred query passed in
 * is re-run by each.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{

    public class AddMercToPartyCalculationResult : ICalculationResult
    {

        /// <summary>
        /// Kept exactly as passed in, so its contents are whatever the sequence yields each time it
        /// is enumerated.
        /// </summary>
        private readonly IEnumerable<Entity> mEntities;

        public IEnumerable<Entity> Entities
        {
            get { return mEntities; }
        }

        public AddMercToPartyCalculationResult(IEnumerable<Entity> entities)
        {
            mEntities = entities;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var campaignEntity = entitySystem.GetCampaignEntity();
            foreach(var merc in Entities)
            {
                entitySystem.MoveToStageOfEntity(merc, campaignEntity);
                ControlStateComponent controlState;
                // An entity without a ControlStateComponent is still moved, but its control state
                // is left unchanged.
                if (merc.TryGetComponent(out controlState))
                {
                    gameworldInstance.MetaSystemsContext.StateSystem.ChangeState(merc, controlState, GameLogicIDs.States.PCControlled);
                }
            }

            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Items are queued in entity order. With no entities, the empty queue is returned
            // rather than null.
            var composedItem = new VisualizationQueue("");
            foreach(var merc in mEntities)
            {
                composedItem.Enqueue(visualizationItemFactory.CreateAddEntityToPlayerBattleCharactersVisualizationItem(merc));
            }
            return composedItem;
        }
    }
}
