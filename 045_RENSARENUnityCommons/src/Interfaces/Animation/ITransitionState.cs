namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines a common transition state. This is the basis of a finite state machine design pattern.
	/// </summary>
	public interface ITransitionState
	{
		/// <summary>
		/// Gets the next transition state.
		/// </summary>
		/// <param name="receiver">The transition state receiver.</param>
		/// <param name="deltaTime">The elapsed time since last state change.</param>
		/// <returns>A new state implementing ITransitionState.</returns>
		ITransitionState NextState(ITransitionStateReceiver receiver, float deltaTime);
	}
}
