/*
 * Creates a script condition from a script condition definition.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions
{
	public interface ITriggerScriptItemConditionFactory
	{
		 /// <summary>
		 /// The returned condition is checked against a ScriptConditionContext.
		 /// </summary>
		 ICondition<ScriptConditionContext> CreateCondition(AScriptConditionDefinition definition);
	}
}
