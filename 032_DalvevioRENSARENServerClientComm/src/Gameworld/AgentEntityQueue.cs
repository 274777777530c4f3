/*
 * Keeps a first-in, first-out queue of entities and hands them out one per call.
 * GetPlayerAgentEntity logs and returns null once the queue is empty. AddRebelAgentEntity skips an
 * entity that is already queued, while AddPlayerAgentEntity never checks.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Entities;
    using global::RENSAREN.Core.Compatibility.Logging;

    public class AgentEntityQueue : IAgentEntityQueue
    {
        [UsedImplicitly]
        public AgentEntityQueue()
        {
        }

        public Entity GetPlayerAgentEntity()
        {
            Queue<Entity> queue = SelectTemplateSourceQueue();
            if (queue == null)
            {
                Logger.Default.Info("No more player entities are left to spawn!");
                return null;
            }
            // The selector returns the queue only when it holds an element, so Dequeue always has
            // one to remove here.
            return queue.Dequeue();
        }

        public void AddPlayerAgentEntity(Entity playerCharacter)
        {
            mPlayerCharacters.Enqueue(playerCharacter);
        }

        public void AddRebelAgentEntity(Entity rebelCharacter)
        {
            // Contains scans the whole queue using Entity equality, so this check costs time
            // linear in the queue length.
            if (!mPlayerCharacters.Contains(rebelCharacter))
            {
                AddPlayerAgentEntity(rebelCharacter);
            }
        }

        public void Clear()
        {
            mPlayerCharacters.Clear();
        }

        public bool IsEmpty()
        {
            return mPlayerCharacters.Count == 0;
        }

        private readonly Queue<Entity> mPlayerCharacters = new Queue<Entity>();

        private Queue<Entity> SelectTemplateSourceQueue()
        {
            Queue<Entity> queue = mPlayerCharacters;
            if (queue.Any())
            {
                return queue;
            }
            return null;
        }
    }
}
