/*
 * Collects agent entities, with separate add methods for player and rebel agents, a getter for the
 * player agent, and Clear and IsEmpty for resetting and checking it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IAgentEntityQueue
    {
        Entity GetPlayerAgentEntity();

        void AddPlayerAgentEntity(Entity playerCharacter);

        void AddRebelAgentEntity(Entity rebelCharacter);

        void Clear();

        bool IsEmpty();
    }
}
