/*
 * Rolls whether a target dies using its HealthStateComponent's death chance and, on death, queues
 * a change to the Dead state. ApplyLogicStateChanges runs the roll first and then builds the
 * queue, which reads the roll's outcome from mDied.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class DeathDoorCalculationResult : ACalculationResult
	{
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		private readonly Action mUpdateDeathAction;

		private bool mDied;

		public DeathDoorCalculationResult(Entity target, IRandomNumberGenerator randomNumberGenerator, Action updateDeathAction = null) : base(target)
		{
			this.mUpdateDeathAction = updateDeathAction;
			this.mRandomNumberGenerator = randomNumberGenerator;
		}

		/// <summary>
		/// Death happens when ChanceOfDeath exceeds a random double: chance 0.25 with roll 0.1
		/// dies, with roll 0.4 survives. mDied is only ever set, never cleared.
		/// </summary>
		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			if (this.Target.GetComponent<HealthStateComponent>().ChanceOfDeath > this.mRandomNumberGenerator.GetRandomDouble())
				this.mDied = true;

			return ControlFlowResult.Continue;
		}

		/// <summary>
		/// Object initializer assignments run in written order, so Result is evaluated and sets
		/// mDied before QueueResults reads it.
		/// </summary>
		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			var result = new LogicStateResult
			{
				Result = this.ApplySingleStateChange(entitySystem, gameworldInstance),
				QueuedResults = this.QueueResults()
			};

			return result;
		}

		private List<ICalculationResult> QueueResults()
		{
			var results = new List<ICalculationResult>();

			HealthStateComponent healthStateComponent;

			// Returns an empty list when the target survived or has no HealthStateComponent.
			if (!this.mDied || !this.Target.TryGetComponent(out healthStateComponent))
				return results;

			results.Add(new ChangeStateCalculationResult(this.Target, healthStateComponent, GameLogicIDs.States.Dead));

			return results;
		}
	}
}
