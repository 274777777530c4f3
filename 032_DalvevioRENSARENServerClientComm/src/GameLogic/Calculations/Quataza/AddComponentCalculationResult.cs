/*
 * Adds the given component to the target when this result is applied. A null component is logged
 * as an error and skipped. When the component is a StateComponent, a ChangeStateCalculationResult
 * to its InitialStateId is queued after the add.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class AddComponentCalculationResult : ACalculationResult
	{
		private readonly IInstantiableComponent mComponent;

		public AddComponentCalculationResult(Entity target, IInstantiableComponent component) : base(target)
		{
			mComponent = component;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			if (mComponent == null)
			{
				Logger.Default.Error("AddComponentCalculationResult(Entity: '{0}') Component is null", Target);
				return LogicStateResult.Continue;
			}

			entitySystem.AddComponent(Target, mComponent);

			// Only state components queue a follow-up. Any other component returns Continue with
			// nothing queued.
			var stateComponent = mComponent as StateComponent;
			if (stateComponent != null)
			{
                var initialStateId = stateComponent.InitialStateId;
                var changeStateCalculationResult = new ChangeStateCalculationResult(Target, stateComponent, initialStateId);
				return new LogicStateResult
				{
					QueuedResults = new List<ICalculationResult>(new[] {changeStateCalculationResult}),
					Result = ControlFlowResult.Continue
				};
			}

			return LogicStateResult.Continue;
		}
	}
}
