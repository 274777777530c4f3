/*
 * Listener bound to a gameworld instance, an entity and an id, all settable. It receives skill
 * will-execute and was-executed events, entity deaths and status-value changes, and has a Start
 * entry point.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public interface ISkillExecutionListener
    {
        IGameworldInstance GamworldInstance { get; set; }
        Entity Entity { get; set; }
        /// <summary>
        /// Together with Entity, this id is the pair that ISkillExecutionSystem.Remove(entity, id)
        /// uses.
        /// </summary>
        int Id { get; set; }

        void OnSkillWillExecute(SkillWillExecuteEvent eventData);

        void OnSkillWasExecuted(SkillWasExecutedEvent eventData);

        void OnEntityDied(EntityDiedEvent eventData);

        void OnStatusValueChanged(StatusValueChangedEvent eventData);

        void Start();
    }
}
