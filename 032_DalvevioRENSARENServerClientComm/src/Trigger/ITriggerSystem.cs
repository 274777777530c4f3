using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	/// <summary>
	/// The trigger system collects activites that want to be invoked at a
	/// specific time of a turn. For example, the nausea status effect manager
	/// will register a nausea damage trigger with <see cref="TurnPhase.SimulationStartTurnOwnGroup"/>
	/// </summary>
	public interface ITriggerSystem : IEventSystemInterest, ISnapshotable<TriggerSystemSnapshot>
	{
		/// <summary>
		/// Evaluates triggers for the specific turn phase. Only active triggers
		/// are considered and at the end of this method, triggers are removed if they are consumed.
		/// </summary>
		/// <param name="turnPhase">The simulated phase.</param>
		/// <param name="runtimeTriggerContext">Runtime provider for entity details.</param>
		void Evaluate(TurnPhase turnPhase, RuntimeTriggerContext runtimeTriggerContext);
		/// <summary>
		/// A one-shot trigger runs once; a periodic trigger repeats for the target.
		/// </summary>
		ITrigger AddOneShotActivityTrigger(ActivityTriggerDefinition activityTriggerDefinition, Entity source);
		ITrigger AddPeriodicActivityTrigger(ActivityTriggerDefinition activityTriggerDefinition, Entity source, Entity target);
		/// <summary>
		/// Returns the trigger that was added.
		/// </summary>
		ITrigger AddTrigger(ITrigger trigger);
		/// <summary>
		/// Use when an entity leaves so its triggers stop firing.
		/// </summary>
		void RemoveAllTriggersWithSourceEntity(Entity source);
		void Stop();
		/// <summary>
		/// Suspendable triggers are addressed by their string id in the methods below.
		/// </summary>
		void RegisterSuspendableTrigger(IEnumerable<ISuspendableTrigger> triggers);
		void ResumeTriggerOperation(string triggerId);
		void SuspendTriggerOperation(string triggerId);
		/// <summary>
		/// Switches between suspended and resumed.
		/// </summary>
		void ToggleTriggerOperation(string triggerId);
		bool ContainsSuspendableTrigger(string triggerId);
		void RemoveTrigger(ITrigger trigger);
	}
}
