using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	/// <summary>
	/// A trigger moves from active to spent or marked for removal; see the state properties below.
	/// </summary>
	public interface ITrigger : ISuspendableTrigger
	{
		/// <summary>
		/// Gets the active phases of this trigger. At the moment, after this phase,
		/// a trigger is consumed.
		/// </summary>
		IEnumerable<TurnPhase> TurnPhases { get; }

		/// <summary>
		/// Gets whether this trigger has been scheduled. In this case, it should lay
		/// dormant until <see cref="Active"/> is set to true by someone.
		/// </summary>
		bool Scheduled { get; }

		/// <summary>
		/// Gets whether this trigger is active. Only active triggers are considered
		/// for phase processing via <see cref="ITriggerSystem"/>
		/// </summary>
		bool Active { get; }

		/// <summary>
		/// Gets whether this trigger has been consumed. A spent trigger is removed
		/// from the system autoamtically.
		/// </summary>
		bool Spent { get; }

		/// <summary>
		/// Gets whether this trigger has been marked for removal. They will be removed from the 
		/// system at the end of the round.
		/// </summary>
		bool ToBeRemoved { get; }

		/// <summary>
		/// Gets whether the trigger should only be consumed once unless the developer manually resets its state.
		/// </summary>
		bool OneShot { get; }

		/// <summary>
		/// Call this when this trigger is consumed. The context parameter 
		/// can be used to run activites or retrieve further details about
		/// the state of the current round.
		/// </summary>
		/// <param name="context">Runtime context, including entity manager for consumer.</param>
		void Consume(RuntimeTriggerContext context);
		/// <summary>
		/// Checked before Consume; only when it passes should the trigger run.
		/// </summary>
		bool CheckActivationConditions(RuntimeTriggerContext context);
		/// <summary>
		/// Reactivate and Deactivate switch whether the trigger takes part in evaluation.
		/// </summary>
		void Reactivate();
		void Deactivate();

		/// <summary>
		/// Flags this trigger as scheduled. Other systems can use this to
		/// delay the consumption of the trigger.
		/// </summary>
		void SetScheduled();
	}
}
