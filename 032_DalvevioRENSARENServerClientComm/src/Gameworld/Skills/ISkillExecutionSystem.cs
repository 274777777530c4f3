/*
 * Registry of skill execution listeners that takes part in the event system. A listener can be
 * removed by reference or by its entity and id pair.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public interface ISkillExecutionSystem : IEventSystemInterest
    {
        void Add(ISkillExecutionListener listener);

        void Remove(ISkillExecutionListener listener);

        void Remove(Entity entity, int id);
    }
}
