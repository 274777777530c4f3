/*
 * Combines several status-value trigger conditions under And or Or, evaluating each one with the
 * gameworld's status value system. The loop short-circuits: And stops at the first false and Or
 * stops at the first true. The closing switch supplies the result when no early exit happened.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ScriptConditions
{
	public class StatusValueScriptCondition : IScriptCondition
	{

		#region Properties

		/// <summary>
		/// Any value other than And or Or is logged as an error and gives false, both inside the
		/// loop and after it.
		/// </summary>
		public StatusValueScriptConditionDefinition.CombinationFunction Combination { get; set; }

		public StatusValueTriggerCondition[] StatusValueConditions { get; set; }

		#endregion


		#region Implementation of ICondition<in ScriptConditionContext>

		public bool IsFulfilledBy(ScriptConditionContext context)
		{
			IStatusValueSystem statusValueSystem = context.GameworldInstance.MetaSystemsContext.StatusValueSystem;
			// The array is enumerated without a null check, so it must be set before evaluation.
			foreach (StatusValueTriggerCondition statusValueCondition in StatusValueConditions)
			{
				bool fullfillsStatusValueCondition = statusValueSystem.Evaluate(statusValueCondition);
				switch (Combination)
				{
					case StatusValueScriptConditionDefinition.CombinationFunction.And:
						if (!fullfillsStatusValueCondition)
						{
							return false;
						}
						break;
					case StatusValueScriptConditionDefinition.CombinationFunction.Or:
						if (fullfillsStatusValueCondition)
						{
							return true;
						}
						break;
					default:
						Logger.Default.Error($"{nameof(StatusValueScriptCondition)}.{nameof(IsFulfilledBy)}(): Unsupported CombinationFunction {Combination}");
						return false;
				}
			}

			// Reached with an empty array or when no early exit fired. And then gives true and Or
			// gives false. Example: Or over [false, true] returns true at the second entry, and
			// And over [true, false] returns false there.
			switch (Combination)
			{
				case StatusValueScriptConditionDefinition.CombinationFunction.And:
					return true;
				case StatusValueScriptConditionDefinition.CombinationFunction.Or:
					return false;
				default:
					Logger.Default.Error($"{nameof(StatusValueScriptCondition)}.{nameof(IsFulfilledBy)}(): Unsupported CombinationFunction {Combination}");
					return false;
			}
		}

		#endregion

	}
}
