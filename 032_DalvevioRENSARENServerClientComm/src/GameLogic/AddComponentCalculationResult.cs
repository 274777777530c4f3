/*
 * When applied, attaches a freshly constructed T to its target entity through the entity system,
 * then lets processing continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class AddComponentCalculationResult<T> : ACalculationResult where T : IComponent, new()
    {
        public AddComponentCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // A new T is built on every call and is never shared between applications.
            entitySystem.AddComponent(Target, new T());
            return ControlFlowResult.Continue;
        }
    }
}
