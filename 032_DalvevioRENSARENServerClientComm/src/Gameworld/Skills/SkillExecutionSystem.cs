/*
 * Fans four gameworld events out to registered ISkillExecutionListeners. Each handler walks the
 * list from last to first, so the newest listener is called first. A listener that removes itself
 * during its callback does not cause the next one to be skipped, and a listener added during
 * dispatch is not called until the next event.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class SkillExecutionSystem : ISkillExecutionSystem, IEventSystemInterest, IEventListener<SkillWillExecuteEvent>, IEventListener<SkillWasExecutedEvent>, IEventListener<EntityDiedEvent>, IEventListener<StatusValueChangedEvent>
    {
        public SkillExecutionSystem(IGameworldInstance gameworld)
        {
            mGameworldInstance = gameworld;
        }

        public void On(EntityDiedEvent eventData)
        {
            for (int i = mListeners.Count - 1; i >= 0; --i)
            {
                mListeners[i].OnEntityDied(eventData);
            }
        }

        public void On(SkillWasExecutedEvent eventData)
        {
            for (int i = mListeners.Count - 1; i >= 0; --i)
            {
                mListeners[i].OnSkillWasExecuted(eventData);
            }
        }

        public void On(SkillWillExecuteEvent eventData)
        {
            for (int i = mListeners.Count - 1; i >= 0; --i)
            {
                mListeners[i].OnSkillWillExecute(eventData);
            }
        }

        public void On(StatusValueChangedEvent eventData)
        {
            for (int i = mListeners.Count - 1; i >= 0; --i)
            {
                mListeners[i].OnStatusValueChanged(eventData);
            }
        }

        /// <summary>
        /// Duplicates are accepted. Remove takes out only the first occurrence.
        /// </summary>
        public void Add(ISkillExecutionListener listener)
        {
            mListeners.Add(listener);
        }

        public void Remove(ISkillExecutionListener listener)
        {
            mListeners.Remove(listener);
        }

        /// <summary>
        /// Removes only the first listener matching both Entity and Id; no match is ignored.
        /// </summary>
        public void Remove(Entity entity, int id)
        {
            ISkillExecutionListener listener = mListeners.FirstOrDefault(p => p.Entity == entity && p.Id == id);
            if (listener != null)
            {
                mListeners.Remove(listener);
            }
        }

        private IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Kept in registration order; dispatch runs from the end of this list.
        /// </summary>
        private List<ISkillExecutionListener> mListeners = new List<ISkillExecutionListener>();
    }
}
