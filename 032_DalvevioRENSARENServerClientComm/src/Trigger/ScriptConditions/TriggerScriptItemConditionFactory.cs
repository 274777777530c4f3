/*
 * Maps each script condition definition type to a function that builds its runtime condition, with
 * two types registered in the constructor. CreateCondition looks up the definition's exact runtime
 * type and calls the matching function.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ScriptConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions
{
    /// <summary>
    ///     A factory to generate the specific trigger script item condition implementations for the abstract definitions.
    /// </summary>
    public class TriggerScriptItemConditionFactory : ITriggerScriptItemConditionFactory
    {
        /// <summary>
        /// Keyed by exact type, so a subclass of a registered definition type finds no entry.
        /// </summary>
        private readonly Dictionary<Type, Func<AScriptConditionDefinition, ICondition<ScriptConditionContext>>> mFactories = new Dictionary<Type, Func<AScriptConditionDefinition, ICondition<ScriptConditionContext>>>();

        public TriggerScriptItemConditionFactory()
        {
            Add<AllHostilesDeadOrPacifiedConditionDefinition>((definition) => new AllHostilesDeadOrPacifiedCondition());
            Add<StatusValueScriptConditionDefinition>((definition) => new StatusValueScriptCondition { Combination = definition.Combination, StatusValueConditions = definition.StatusValueConditions });
        }

        public ICondition<ScriptConditionContext> CreateCondition(AScriptConditionDefinition definition)
        {
            Func<AScriptConditionDefinition, ICondition<ScriptConditionContext>> factoryFunction;
            if (mFactories.TryGetValue(definition.GetType(), out factoryFunction))
            {
                return factoryFunction(definition);
            }

            // An unregistered type, such as a definition with no matching Add call, is logged as
            // an error and yields a FalseCondition instead of throwing.
            Logger.Default.Error(string.Format("{0}.{1}(): No factory for {2}", nameof(TriggerScriptItemConditionFactory), nameof(CreateCondition), definition.GetType().Name));
            return new FalseCondition<ScriptConditionContext>();
        }

        public void Add<T>(Func<T, ICondition<ScriptConditionContext>> factory)
            where T : AScriptConditionDefinition
        {
            // The cast back to T succeeds because the entry is found only under typeof(T), the
            // definition's own type. Registering the same type twice throws from Dictionary.Add.
            mFactories.Add(typeof(T), (definition) => factory((T)definition));
        }
    }
}
