/*
 * Base listener that registers itself with the gameworld's SkillExecutionSystem and offers empty
 * virtual hooks for subclasses to override. Start adds it and Dispose removes it, and both do
 * nothing while GamworldInstance is null, so it must be set before Start. Entity and Id let
 * SkillExecutionSystem.Remove(entity, id) find it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class ASkillExecutionListener : ISkillExecutionListener
    {
        protected Entity mEntity;
        protected IGameworldInstance mGameworldInstance;

        public void Dispose()
        {
            if (mGameworldInstance != null)
            {
                mGameworldInstance.SkillExecutionSystem.Remove(this);
            }
        }

        public virtual void OnSkillWillExecute(SkillWillExecuteEvent eventData)
        {
        }

        public virtual void OnSkillWasExecuted(SkillWasExecutedEvent eventData)
        {
        }

        public virtual void OnEntityDied(EntityDiedEvent eventData)
        {
        }

        public virtual void OnStatusValueChanged(StatusValueChangedEvent eventData)
        {
        }

        public IGameworldInstance GamworldInstance { get => mGameworldInstance; set => mGameworldInstance = value; }
        public Entity Entity { get => mEntity; set => mEntity = value; }
        public int Id { get; set; }

        /// <summary>
        /// Calling Start twice registers the listener twice, since the system's list accepts
        /// duplicates, and a single Dispose then removes only one entry.
        /// </summary>
        public virtual void Start()
        {
            if (mGameworldInstance != null)
            {
                mGameworldInstance.SkillExecutionSystem.Add(this);
            }
        }
    }
}
