using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Also listens to events through the event system.
    /// </summary>
    public interface IStatusEffectSystem : IEventSystemInterest
    {
        /// <summary>
        /// Adds a status effect to the provided entity
        /// </summary>
        /// <param name="entity">the entity</param>
        /// <param name="statusEffectId">the id of the status effect</param>
        StatusEffectComponent AddStatusEffect(Entity entity, int statusEffectId);
    }
}
