/*
 * Changes, pushes and pops registered IUserInterfaceState objects, and exposes the current state
 * as an observable value. It can be locked to a given state and unlocked again, and IsLocked and
 * LockState report this. PopState returns a state.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.StateMachine
{
	public interface IUIStateMachine
	{
		IObservableValue<IUserInterfaceState> CurrentState { get; }
		void ChangeState(IUserInterfaceState newState, string additionalInfo = "");
		void PushState(IUserInterfaceState newState, string additionalInfo = "");
		IUserInterfaceState PopState(string additionalInfo = "");
		void Register(IUserInterfaceState state);
		void Unregister(IUserInterfaceState state);

		void SetLockStateMachine(IUserInterfaceState lockState, string debugInfo = "");
		void UnlockStateMachine(string debugInfo = "");
		bool IsLocked { get; }
		IUserInterfaceState LockState { get; }
	}
}
