/*
 * Carries the context a trigger runs with: owning entity, turn phase, entity system, gameworld
 * instance, source, target and executing entities, target position, current group and round. The
 * setters are internal, so only code in this assembly, such as the builder, fills it in.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerParameters
    {
        public Entity TriggerOwningEntity { get; internal set; }

        public TurnPhase TurnPhase { get; internal set; }

        public EntitySystem EntitySystem { get; internal set; }

        public IGameworldInstance GameworldInstance { get; internal set; }

        public Entity Source { get; internal set; }

        public Entity Target { get; internal set; }

        public Entity ExecutingEntity { get; internal set; }

        public IntVector2D TargetPosition { get; internal set; }

        public IEntityGroup CurrentGroup { get; internal set; }

        /// <summary>
        /// Stays 0 unless a value is set.
        /// </summary>
        public int CurrentRound { get; internal set; }
    }
}
