/*
 * A lazily created singleton that keeps a list of action strings for each registered
 * UIStateMachine. AddAction and ClearActionsForStateMachine do nothing for machines that are not
 * registered. AddStateMachine throws on a duplicate registration. The instance is created on first
 * access without locking.
 */
using System.Collections.Generic;
using RENSAREN.Client.UIController.StateMachine;

namespace RENSAREN.Client.UIController.Debugging
{
	public class UIStateMachineDebugger
	{
		public static UIStateMachineDebugger Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new UIStateMachineDebugger();
				}
				return mInstance;
			}
		}

		private static UIStateMachineDebugger mInstance;
		private readonly Dictionary<UIStateMachine, List<string>> mStateMachinesDictionary = new Dictionary<UIStateMachine, List<string>>();

		/// <summary>
		/// Returns the live dictionary, so callers see later changes and can modify it.
		/// </summary>
		public Dictionary<UIStateMachine, List<string>> StateMachines
		{
			get { return mStateMachinesDictionary; }
		}

		public void AddStateMachine(UIStateMachine stateMachine)
		{
			// Dictionary.Add throws if the machine is already registered.
			mStateMachinesDictionary.Add(stateMachine, new List<string>());
		}

		public void RemoveStateMachine(UIStateMachine stateMachine)
		{
			mStateMachinesDictionary.Remove(stateMachine);
		}

		public void AddAction(UIStateMachine key, string action)
		{
			List<string> actions;
			if (mStateMachinesDictionary.TryGetValue(key, out actions))
			{
				actions.Add(action);
			}
		}

		public void ClearActionsForStateMachine(UIStateMachine key)
		{
			List<string> actions;
			if (mStateMachinesDictionary.TryGetValue(key, out actions))
			{
				actions.Clear();
			}
		}
	}
}
