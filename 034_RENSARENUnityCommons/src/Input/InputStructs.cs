/*
 * Adapts game callbacks and map selections into the shapes InputManager hands to Rewired. A game
 * callback is wrapped in a Rewired delegate that reuses one event-args object. Map sets are
 * grouped by controller type, so only the group matching the active type, or All, has its Rewired
 * categories enabled.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Rewired;

namespace RENSAREN.UnityCommons.Input
{
	/// <summary>
	/// RewiredCallBack is created once in the constructor, so registering and unregistering use the
	/// same delegate reference.
	/// </summary>
	public class InputActionDelegate
	{
		private readonly RewiredInputEventArgs mEventArgs;

		public Action<InputActionEventData> RewiredCallBack { get; private set; }

		public Action<IInputEventArgs> Callback { get; private set; }

		public int RewiredActionId { get; private set; }

		public InputActionDelegate(int rewiredActionId, Action<IInputEventArgs> callback)
		{
			RewiredActionId = rewiredActionId;
			mEventArgs = new RewiredInputEventArgs(rewiredActionId);
			Callback = callback;
			RewiredCallBack = CallbackToRewiredActionCallback;
		}

		/// <summary>
		/// The same args object is overwritten on every event, so a callback that keeps it will see
		/// later events' data. A null Callback turns the event into a no-op.
		/// </summary>
		private void CallbackToRewiredActionCallback(InputActionEventData data)
		{
			if (Callback != null)
			{
				mEventArgs.EventData = data;
				Callback(mEventArgs);
			}
		}
	}

	public class InputMap
	{
		public UpdateLoopType UpdateLoopType = UpdateLoopType.Update;
		public string Name;
		public List<int> RewiredCategoryIds = new List<int>();

		public InputMap(string name)
		{
			Name = name;
		}
	}
	
	public class ActionMap
	{
		public object[] Parameters;
		public int RewiredActionId;
		public InputActionEventType InputActionEventType = InputActionEventType.ButtonJustPressed;
	}

	public class InputMapObject
	{
		public Dictionary<InputType, InputMap[]> Maps = new Dictionary<InputType, InputMap[]>();

		/// <summary>
		/// Stores the maps under InputType.All so they apply whichever controller is active.
		/// </summary>
		public InputMapObject(InputMap[] maps)
		{
			Maps.Add(InputType.All, maps);
		}

		/// <summary>
		/// Each pair becomes its own group; when applied, only the group for the cached controller
		/// type, or for All, is enabled.
		/// </summary>
		public InputMapObject(KeyValuePair<InputType, InputMap[]>[] maps)
		{
			Maps.AddMany(maps);
		}

		public override string ToString()
		{
			string description = "";
			foreach (var entry in Maps)
			{
				foreach (var item in entry.Value)
				{
					description += "map: " + item.Name + "\n";
				}
			}
			return description;
		}
	}
	
	public class RewiredInputEventArgs : IInputEventArgs
	{
		public RewiredInputEventArgs(int gameActionId)
		{
			InputActionId = gameActionId;
		}

		public InputActionEventData EventData { get; set; }

		public int InputActionId { get; private set; }

		public float GetAxis()
		{
			return EventData.GetAxis();
		}

		public InputActionEventType GetEventType()
		{
			return EventData.eventType;
		}

		/// <summary>
		/// InputType.All, or any type not listed, returns false.
		/// </summary>
		public bool IsCurrentInputSource(InputType inputType)
		{
			switch (inputType)
			{
				case InputType.Joystick:
					return EventData.IsCurrentInputSource(ControllerType.Joystick);
				case InputType.Mouse:
					return EventData.IsCurrentInputSource(ControllerType.Mouse);
				case InputType.Keyboard:
					return EventData.IsCurrentInputSource(ControllerType.Keyboard);
			}
			return false;
		}
	}
}
