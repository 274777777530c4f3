using RENSAREN.UnityCommons.Interfaces.Animation;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines a factory for ITransitionStates.
	/// </summary>
	public interface ITransitionStateFactory
	{
		/// <summary>
		/// Creates the waiting for start state.
		/// </summary>
		/// <param name="receiver">The receiver for the last state change.</param>
		/// <returns>A new state representing the wait for start state.</returns>
		ITransitionState CreateWaitingForStartState(ITransitionStateReceiver receiver);
		/// <summary>
		/// Each factory method creates one state of the transition state machine; all but the
		/// finished state report to the receiver.
		/// </summary>
		ITransitionState CreateWaitingForFinalState(ITransitionStateReceiver receiver);
		ITransitionState CreateTransitioningIntoFinalState(ITransitionStateReceiver receiver);
		ITransitionState CreateTransitionFinishedState();
		ITransitionState CreateWaitingForDefaultState(ITransitionStateReceiver receiver);
		ITransitionState CreateWaitingForTransitionedState(ITransitionStateReceiver receiver);
	}
}
