/*
 * Callback that receives the source entity and its targets after a skill was executed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IActivityListener
    {
        void SkillWasExecuted(Entity source, System.Collections.Generic.IEnumerable<Entity> targets);
    }
}
