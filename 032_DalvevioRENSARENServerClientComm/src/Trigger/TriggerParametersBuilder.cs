/*
 * Fills a TriggerParameters object through chained With methods. Each method sets one property on
 * the same shared instance and returns the builder, so calls can run in any order and a later call
 * for the same property overwrites an earlier one. Properties that are never set keep their
 * defaults. Subclasses can supply their own parameters object through the protected constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerParametersBuilder
    {
        /// <summary>
        /// The single object every With method writes into; readonly fixes the reference at
        /// construction, not the values of its properties.
        /// </summary>
        protected readonly TriggerParameters Parameters;

        public TriggerParametersBuilder()
            : this(new TriggerParameters())
        {
        }

        /// <summary>
        /// Stores the given object as it is, so a derived builder can go on filling a parameters
        /// object it already holds.
        /// </summary>
        protected TriggerParametersBuilder(TriggerParameters parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Returns the same instance rather than a copy, so With calls made after Build still
        /// change it, and repeated Build calls yield one object.
        /// </summary>
        public TriggerParameters Build()
        {
            return Parameters;
        }

        public TriggerParametersBuilder WithEntitySystem(EntitySystem entitySystem)
        {
            Parameters.EntitySystem = entitySystem;
            return this;
        }

        public TriggerParametersBuilder WithSource(Entity source)
        {
            Parameters.Source = source;
            return this;
        }

        public TriggerParametersBuilder WithTarget(Entity target)
        {
            Parameters.Target = target;
            return this;
        }

        public TriggerParametersBuilder WithExecutingEntity(Entity executingEntity)
        {
            Parameters.ExecutingEntity = executingEntity;
            return this;
        }

        public TriggerParametersBuilder WithTargetPosition(IntVector2D position)
        {
            Parameters.TargetPosition = position;
            return this;
        }

        public TriggerParametersBuilder WithCurrentGroup(IEntityGroup currentGroup)
        {
            Parameters.CurrentGroup = currentGroup;
            return this;
        }

        public TriggerParametersBuilder WithCurrentRound(int currentRound)
        {
            Parameters.CurrentRound = currentRound;
            return this;
        }

        public TriggerParametersBuilder WithGameworldInstance(IGameworldInstance gameworldInstance)
        {
            Parameters.GameworldInstance = gameworldInstance;
            return this;
        }

        public TriggerParametersBuilder WithTurnPhase(TurnPhase turnPhase)
        {
            Parameters.TurnPhase = turnPhase;
            return this;
        }

        public TriggerParametersBuilder WithTriggerOwningEntiy(Entity owningEntity)
        {
            Parameters.TriggerOwningEntity = owningEntity;
            return this;
        }
    }
}
