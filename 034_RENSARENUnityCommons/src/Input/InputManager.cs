/*
 * Routes game input through Rewired for one active player at a time. It keeps a stack of map sets,
 * enables the Rewired categories of the top set plus any global maps, and forwards registered
 * callbacks to Rewired event delegates. Pushing, popping and changing maps runs as a coroutine: it
 * first disables every map for every player and updates the stack, waits one frame, then
 * re-enables maps, refreshes glyphs and raises ActiveInputMapChanged. A lock substitutes a fixed
 * map set for the stack top until unlocked, and a deactivated flag leaves only global maps on.
 * Update must run every frame; it polls any-key state and re-applies maps when the detected
 * controller type changes.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Unity;
using Rewired;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.Mouse;
using UnityEngine;
using Action = System.Action;
using IDeltaTime = RENSAREN.Core.Compatibility.Time.IDeltaTime;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Input
{
	/// <summary>
	/// Map state lives both here and in Rewired's own enabled flags; the flags are always rebuilt
	/// from this state by ApplyInputMaps, never adjusted incrementally.
	/// </summary>
	public class InputManager : IInputManager, IUpdatableSystem
	{
		private const float INPUTMAP_SWAP_DELAY = 0.05f;
		/// <summary>
		/// Event type Register uses for any action id that has no entry in
		/// InputActions.CustomInputs.
		/// </summary>
		private const InputActionEventType DEFAULT_INPUT_EVENT_TYPE = InputActionEventType.ButtonJustReleased;
	
		/// <summary>
		/// Enabled for the active player on every apply, whatever the stack, lock or deactivated
		/// state; entries are only ever added.
		/// </summary>
		private readonly List<InputMap> mGlobalMaps = new List<InputMap>();
		private readonly ICoroutineService mCoroutineService;
		
		/// <summary>
		/// Set by DeactivateInputMaps and cleared by ReactivateInputMaps; while true ApplyInputMaps
		/// skips the stack top, but a lock map is still applied.
		/// </summary>
		private bool mMapsDeactivated = false;
		private IInputController mInputController;
		/// <summary>
		/// Cached result of EvaluateLastActiveControllerType, refreshed in Update; SetMaps and
		/// IsInputMapActive compare against this cached value.
		/// </summary>
		private InputType mActiveControllerType;
		private bool mIsLocked;
		private InputMapObject mLockMap;
		/// <summary>
		/// The top entry is the active map set. Entries are compared by reference, so the object
		/// returned from PushMap is the handle PopMap needs.
		/// </summary>
		private readonly Stack<InputMapObject> mInputMapStack = new Stack<InputMapObject>();
		/// <summary>
		/// Latched while any key is held on non-console platforms, so the any-key callbacks fire
		/// once, on release.
		/// </summary>
		private bool mAnyKeyDown;
		/// <summary>
		/// Callbacks for action id 41 are kept here and invoked from Update by polling Unity's
		/// anyKey instead of being handed to Rewired.
		/// </summary>
		private readonly List<Action<InputActionEventData>> mAnyKeyActions = new List<Action<InputActionEventData>>();
		/// <summary>
		/// Mirrors the last EnableController argument; when true it also makes
		/// EvaluateLastActiveControllerType report Joystick for every device.
		/// </summary>
		private bool mControllerEnabled;
		public int PlayerCount { get; private set; } = 1;

		/// <summary>
		/// Subscribes to Rewired's connect and disconnect events, so Rewired must already be
		/// initialised. SetInputController must be called before HasMouseController,
		/// HasSimulatedCursor, HasGamepadController or SetSimulatedCursorVisible, because they
		/// dereference the controller without a null check.
		/// </summary>
		public InputManager(int playerCount, ICoroutineService coroutineService)
		{
			mCoroutineService = coroutineService;
			Logger.Default.Info($"{nameof(InputManager)}.{nameof(InputManager)}(): Initialize");
			PlayerCount = playerCount;
			Glyphs = new GlyphManager(PlayerCount);
			ReInput.ControllerConnectedEvent += ControllerConnectedEvent;
			ReInput.ControllerDisconnectedEvent += ControllerDisConnectedEvent;
			// Evaluated before EnableController runs, but mControllerEnabled is false by default,
			// so off console this yields Keyboard or Mouse.
			mActiveControllerType = EvaluateLastActiveControllerType();
			if(!Application.isConsolePlatform)
				EnableController(false);
		}

		public IGlyphManager Glyphs { get; private set; }

		public bool IsSimulatedCursorVisible { get; private set; }
		
		/// <summary>
		/// Switches the two device families in opposite directions, for player 0 only: joystick
		/// element maps take the given value and mouse and keyboard element maps take its inverse.
		/// These are per-element flags, separate from the map-level enabling done by
		/// ApplyInputMaps.
		/// </summary>
		public void EnableController(bool enable)
		{
			mControllerEnabled = enable;
			foreach (var tMap in ReInput.players.GetPlayer(0).controllers.maps.GetAllMaps())
			{
				if (tMap.controllerType == ControllerType.Joystick)
				{
					foreach (var tElementMap in tMap.AllMaps)
					{
						tElementMap.enabled = enable;		
					}
				}

				if (tMap.controllerType == ControllerType.Mouse || tMap.controllerType == ControllerType.Keyboard)
				{
					foreach (var tElementMap in tMap.AllMaps)
					{
						tElementMap.enabled = !enable;		
					}
				}
			}
		}
    
		public void SetInputController(IInputController controller)
		{
			mInputController = controller;
		}

		/// <summary>
		/// Returns null on an empty stack instead of letting Peek throw.
		/// </summary>
		public InputMapObject GetCurrentInputMapObject()
		{
			return mInputMapStack.Count <= 0 ? null : mInputMapStack.Peek();
		}

		public bool HasMouseController()
		{
			return mInputController.Mouse is MouseInputController;
		}

		public event Action ControllerConnected;

		public event Action ControllerDisconnected;
		
		public event Action<InputType> ActiveControllerChanged;
		
		public event Action<InputMapObject> ActiveInputMapChanged;

		public int ActivePlayer { get; private set; }

		/// <summary>
		/// ApplyInputMaps disables maps for every player first, so the previous player's maps end
		/// up off and only the new player's are enabled.
		/// </summary>
		public void SwitchActivePlayer(int playerId)
		{
			ActivePlayer = playerId;
			Glyphs.SetActivePlayer(playerId);
			ApplyInputMaps();
			UpdateGlyphs();
		}

		/// <summary>
		/// Takes effect on the next apply; adding a map does not enable its categories immediately.
		/// </summary>
		public void AddGlobalMap(InputMap map)
		{
			mGlobalMaps.Add(map);
		}

		/// <summary>
		/// The switch happens in a coroutine with a one-frame gap; keep the returned object to pass
		/// to PopMap.
		/// </summary>
		public InputMapObject PushMap(params InputMap[] maps)
		{
			var inputMapObject = new InputMapObject(maps);
			mCoroutineService.StartCoroutine(SwapInputMaps(inputMapObject));
			return inputMapObject;
		}

		/// <summary>
		/// Per-controller variant: when applied, only groups keyed by InputType.All or by the
		/// cached controller type are enabled.
		/// </summary>
		public InputMapObject PushMap(params KeyValuePair<InputType, InputMap[]>[] maps)
		{
			var inputMapObject = new InputMapObject(maps);
			mCoroutineService.StartCoroutine(SwapInputMaps(inputMapObject));
			return inputMapObject;
		}

		public bool HasSimulatedCursor()
		{
			return mInputController.Mouse is ISimulatedCursor;
		}

		/// <summary>
		/// The flag is stored even when the mouse is not a simulated cursor, so
		/// IsSimulatedCursorVisible reports the requested state.
		/// </summary>
		public void SetSimulatedCursorVisible(bool visible)
		{
			IsSimulatedCursorVisible = visible;
			if (HasSimulatedCursor())
			{
				var cursor = mInputController.Mouse as ISimulatedCursor;
				if (visible)
					cursor.Show();
				else
					cursor.Hide();
			}
		}


		/// <summary>
		/// A second lock while already locked is ignored and the first lock's maps stay. ChangeMap
		/// is ignored while locked, but pushes and pops still change the stack without re-applying
		/// maps until unlock.
		/// </summary>
		public void LockMapStack(InputMap[] lockMaps)
		{
			if(mIsLocked)
				return;
			mIsLocked = true;
			mLockMap = new InputMapObject(lockMaps);
			mCoroutineService.StartCoroutine(ApplyLockMapChange());
		}

		/// <summary>
		/// Unconditional: always schedules a re-apply, even when the stack was not locked.
		/// </summary>
		public void UnlockMapStack()
		{
			mIsLocked = false;
			mLockMap = null;
			mCoroutineService.StartCoroutine(ApplyLockMapChange());
		}

		public bool IsLocked
		{
			get { return mIsLocked; }
		}

		/// <summary>
		/// Disables everything, waits a frame, then applies whatever lock state holds at that
		/// point, so a lock or unlock made in between wins.
		/// </summary>
		private IEnumerator ApplyLockMapChange()
		{
			DisableAllMapsForAllPlayers();

			yield return null;
			ApplyInputMaps();

			UpdateGlyphs();
			PublishActiveInputMapChangedEvend();
		}

		/// <summary>
		/// Clears the whole stack, so older PushMap handles no longer match the top, and PopMap on
		/// them only logs a warning.
		/// </summary>
		public void ChangeMap(params InputMap[] maps)
		{
			if (mIsLocked)
				return;
			while (mInputMapStack.Count > 0)
				mInputMapStack.Pop();
			var inputMapObject = new InputMapObject(maps);
			mCoroutineService.StartCoroutine(SwapInputMaps(inputMapObject));
		}

		/// <summary>
		/// Only the current top may be popped, and the check is by reference, so a new object built
		/// from the same maps does not match. A null argument is ignored silently.
		/// </summary>
		public void PopMap(InputMapObject inputMapObject)
		{
			if(inputMapObject == null)
				return;
			var currentObject = mInputMapStack.Count > 0 ? mInputMapStack.Peek() : null;
			if (currentObject == inputMapObject)
			{
				mCoroutineService.StartCoroutine(PopMap());
			}
			else
			{
				Logger.Debug.Warning($"InputManager: can't remove input map {inputMapObject} because the object does not equal the current one on top {currentObject} of the stack");
			}
		}

		public bool HasGamepadController()
		{
			return mInputController.Mouse is GamepadMouseInputController;
		}

		/// <summary>
		/// Only acts on a change. ActiveControllerChanged is raised after the cache is updated but
		/// before maps are re-applied, so listeners see the new type while the old maps are still
		/// enabled.
		/// </summary>
		private void LastInputUpdate()
		{
			var lastControllerType = EvaluateLastActiveControllerType();
			if (mActiveControllerType != lastControllerType)
			{
				mActiveControllerType = lastControllerType;
				if (ActiveControllerChanged != null)
					ActiveControllerChanged(lastControllerType);
				ApplyInputMaps();
				UpdateGlyphs();
			}
		}

		/// <summary>
		/// While locked, the push still happens, but maps are neither disabled nor re-applied and
		/// no event is raised; the pushed set becomes active on unlock. The lock is checked again
		/// after the yield, so a lock taken during the frame gap also suppresses the apply.
		/// </summary>
		private IEnumerator SwapInputMaps(InputMapObject inputMapObject)
		{
			if (!mIsLocked)
			{
				DisableAllMapsForAllPlayers();
			}
			mInputMapStack.Push(inputMapObject);

			yield return null;
			
			if (!mIsLocked)
			{
				ApplyInputMaps();
				UpdateGlyphs();
				PublishActiveInputMapChangedEvend();
			}
		}

		/// <summary>
		/// Pops whatever is on top when it runs, without rechecking that it is the object PopMap
		/// was given; an empty stack is left as is.
		/// </summary>
		private IEnumerator PopMap()
		{
			if (!mIsLocked)
			{
				DisableAllMapsForAllPlayers();
			}
			if (mInputMapStack.Count > 0)
			{
				mInputMapStack.Pop();
			}
			
			yield return null;
			if (!mIsLocked)
			{
				ApplyInputMaps();
				UpdateGlyphs();
				PublishActiveInputMapChangedEvend();
			}
		}

		private void PublishActiveInputMapChangedEvend()
		{
			if (ActiveInputMapChanged != null)
			{
				ActiveInputMapChanged(mInputMapStack.Count > 0 ? mInputMapStack.Peek() : null);
			}
		}

		/// <summary>
		/// Uses Rewired's last active controller type directly, ignoring the console check and
		/// mControllerEnabled that EvaluateLastActiveControllerType applies.
		/// </summary>
		public static Controller GetLastActiveController(int playerId)
		{
			return GetControllerFromType(ReInput.controllers.GetLastActiveControllerType(), playerId);
		}

		private static Controller GetDefaultController(int playerId)
		{
			var player = ReInput.players.GetPlayer(playerId);
			return GetNumberOfJoysticksForPlayer(playerId) > 0 ? player.controllers.Joysticks[0] : player.controllers.Keyboard;
		}

		/// <summary>
		/// Starts from the default so a Joystick type with no joysticks falls back to it. Example:
		/// Joystick with zero joysticks gives the keyboard, and any type other than Keyboard or
		/// Joystick gives the mouse.
		/// </summary>
		private static Controller GetControllerFromType(ControllerType type, int playerId)
		{
			var player = ReInput.players.GetPlayer(playerId);
			var lastActiveController = GetDefaultController(playerId);
			switch (type)
			{
				case ControllerType.Keyboard:
					lastActiveController = player.controllers.Keyboard;
					break;
				case ControllerType.Joystick:
					if (GetNumberOfJoysticksForPlayer(playerId) > 0)
						lastActiveController = player.controllers.Joysticks[0];
					break;
				default:
					lastActiveController = player.controllers.Mouse;
					break;
			}
			return lastActiveController;
		}

		/// <summary>
		/// Consoles always report Joystick. Elsewhere mControllerEnabled forces Joystick for every
		/// device; with it off, keyboard input gives Keyboard, and both joystick and any other type
		/// give Mouse.
		/// </summary>
		private InputType EvaluateLastActiveControllerType()
		{
			if (AnApplicationEnvironment.Current.IsConsole)
				return InputType.Joystick;
			
			var type = ReInput.controllers.GetLastActiveControllerType();
			switch (type)
			{
				case ControllerType.Keyboard:
					if (mControllerEnabled)
						return InputType.Joystick;
					return InputType.Keyboard;
				case ControllerType.Joystick:
					if (mControllerEnabled)
						return InputType.Joystick;
					else
						return InputType.Mouse;
				default:
					if (mControllerEnabled)
						return InputType.Joystick;
					return InputType.Mouse;
			}
		}

		public static int GetNumberOfJoysticksForPlayer(int playerId)
		{
			return ReInput.players.GetPlayer(playerId).controllers.Joysticks.Count;
		}

		public static bool IsMouseConnected(int playerId)
		{
			return ReInput.players.GetPlayer(playerId).controllers.Mouse.isConnected;
		}

		/// <summary>
		/// True for the four holding-for-time event types, button or axis, in progress or ended.
		/// </summary>
		public static bool IsActionForTime(InputActionEventType inputEventType)
		{
			return inputEventType == InputActionEventType.ButtonHoldingForTime ||
			       inputEventType == InputActionEventType.ButtonHoldingForTimeEnded ||
			       inputEventType == InputActionEventType.AxisHoldingForTimeEnded ||
			       inputEventType == InputActionEventType.AxisHoldingForTime;
		}
    
		public void UpdateGlyphs()
		{
			Glyphs.Update();
		}

		/// <summary>
		/// Listeners are notified first, then maps and glyphs are rebuilt for the changed device
		/// set.
		/// </summary>
		private void ControllerDisConnectedEvent(ControllerStatusChangedEventArgs args)
		{
			if (ControllerDisconnected != null)
				ControllerDisconnected();
			ApplyInputMaps();
			UpdateGlyphs();
		}

		private void ControllerConnectedEvent(ControllerStatusChangedEventArgs args)
		{
			if (ControllerConnected != null)
				ControllerConnected();
			ApplyInputMaps();
			UpdateGlyphs();
		}
    
		/// <summary>
		/// Loops over the configured PlayerCount, not Rewired's own player list; the
		/// null-conditional skips any id for which GetPlayer returns null.
		/// </summary>
		private void DisableAllMapsForAllPlayers()
		{
			for (int i = 0; i < PlayerCount; i++)
			{
				var player = ReInput.players.GetPlayer(i);
				player?.controllers.maps.SetAllMapsEnabled(false);		
			}
		}
	
		/// <summary>
		/// Order matters: disable all, enable global maps for the active player, layer the lock map
		/// or the stack top on top, and finally, on consoles, turn off all mouse and keyboard maps,
		/// overriding any categories enabled above.
		/// </summary>
		private void ApplyInputMaps()
		{
			DisableAllMapsForAllPlayers();
			var player = ReInput.players.GetPlayer(ActivePlayer);
			ApplyGlobalMaps(player);
			if (mIsLocked)
			{
				SetMaps(mLockMap, player);
			}
			else if (mInputMapStack.Count > 0)
			{
				var topMap = mInputMapStack.Peek();
				if (!mMapsDeactivated)
				{
					SetMaps(topMap, player);
				}
			}
			if (AnApplicationEnvironment.Current.IsConsole)
			{
				player.controllers.maps.SetAllMapsEnabled(false, ControllerType.Mouse);
				player.controllers.maps.SetAllMapsEnabled(false, ControllerType.Keyboard);
			}	
		}
	
		/// <summary>
		/// Only enables, never disables, so it relies on the full disable that precedes it in
		/// ApplyInputMaps. Groups keyed to other controller types are skipped.
		/// </summary>
		private void SetMaps(InputMapObject inputMaps, Player player)
		{
			foreach (var inputMap in inputMaps.Maps)
			{
				if (inputMap.Key == InputType.All || inputMap.Key == GetLastActiveControllerType())
				{
					foreach (var map in inputMap.Value)
					{
						foreach (var category in map.RewiredCategoryIds)
						{
							player.controllers.maps.SetMapsEnabled(true, category);
						}
					}
				}
			}
		}

		private void ApplyGlobalMaps(Player player)
		{
			foreach (var globalMap in mGlobalMaps)
			{
				foreach (var category in globalMap.RewiredCategoryIds)
				{
					player.controllers.maps.SetMapsEnabled(true, category);
				}
			}
		}

		/// <summary>
		/// Leaves only global maps on. Any later apply from a push, pop, player switch or device
		/// change also leaves the stack top off until ReactivateInputMaps, though a lock map is
		/// still applied.
		/// </summary>
		public void DeactivateInputMaps()
		{
			DisableAllMapsForAllPlayers();
			var player = ReInput.players.GetPlayer(ActivePlayer);
			ApplyGlobalMaps(player);
			mMapsDeactivated = true;
			UpdateGlyphs();
		}

		/// <summary>
		/// A no-op unless DeactivateInputMaps was called first.
		/// </summary>
		public void ReactivateInputMaps()
		{
			if (!mMapsDeactivated)
				return;
			mMapsDeactivated = false;
			ApplyInputMaps();
			UpdateGlyphs();
		}

		/// <summary>
		/// Each delegate is registered once per configured player. Action 41 is not given to
		/// Rewired; its callback is added once to the polled list, and Contains prevents
		/// duplicates. Other ids use the event type and arguments from InputActions.CustomInputs,
		/// or ButtonJustReleased with no arguments when the id is not listed.
		/// </summary>
		public System.IDisposable Register(params InputActionDelegate[] inputActions)
		{
			for (int i = 0; i < PlayerCount; i++)
			{
				var rewiredPlayer = ReInput.players.GetPlayer(i);
				foreach (var inputAction in inputActions)
				{
					if (inputAction.RewiredActionId == 41)
					{
						if (!mAnyKeyActions.Contains(inputAction.RewiredCallBack))
							mAnyKeyActions.Add(inputAction.RewiredCallBack);
					}
					else
					{
						var actionMap = InputActions.CustomInputs.FirstOrDefault(m => m.RewiredActionId == inputAction.RewiredActionId);
						if (actionMap != null)
						{
							rewiredPlayer.AddInputEventDelegate(inputAction.RewiredCallBack, UpdateLoopType.Update, actionMap.InputActionEventType, actionMap.RewiredActionId, actionMap.Parameters);
						}
						else
						{
							rewiredPlayer.AddInputEventDelegate(inputAction.RewiredCallBack, UpdateLoopType.Update, DEFAULT_INPUT_EVENT_TYPE, inputAction.RewiredActionId);
						}
					}
				}
			}
			return new InputActionCollection(this, inputActions);
		}

		/// <summary>
		/// Removes by the RewiredCallBack reference, so it needs the same InputActionDelegate
		/// instance that was registered.
		/// </summary>
		public void Unregister(InputActionDelegate inputAction)
		{
			for (int i = 0; i < PlayerCount; i++)
			{
				if (inputAction.RewiredActionId == 41)
				{
					mAnyKeyActions.Remove(inputAction.RewiredCallBack);
				}
				else
				{
					ReInput.players.GetPlayer(i).RemoveInputEventDelegate(inputAction.RewiredCallBack);
				}
			}
		}

		/// <summary>
		/// Reads only the active player's state.
		/// </summary>
		public bool GetButtonDown(int gameActionId, bool includeInactiveMaps = false)
		{
			return ReInput.players.GetPlayer(ActivePlayer).GetButtonDown(gameActionId);
		}

		public bool GetButtonUp(int gameActionId, bool includeInactiveMaps = false)
		{
			return ReInput.players.GetPlayer(ActivePlayer).GetButtonUp(gameActionId);
		}

		public bool GetButton(int gameActionId, bool includeInactiveMaps = false)
		{
			return ReInput.players.GetPlayer(ActivePlayer).GetButton(gameActionId);
		}

		/// <summary>
		/// Checks only the stack top, by reference, under InputType.All or the cached controller
		/// type; global maps, a lock map and the deactivated flag are not considered.
		/// </summary>
		public bool IsInputMapActive(InputMap inputMap)
		{
			var inputMapObject = mInputMapStack.Count > 0 ? mInputMapStack.Peek() : null;
			if (inputMapObject != null)
			{
				InputMap[] maps;
				if(inputMapObject.Maps.TryGetValue(InputType.All, out maps) && maps.Contains(inputMap))
					return true;
				if(inputMapObject.Maps.TryGetValue(GetLastActiveControllerType(), out maps) && maps.Contains(inputMap))
					return true;
				return false;
			}
			return false;
		}

		public float GetAxis(int gameActionId)
		{
			return ReInput.players.GetPlayer(ActivePlayer).GetAxisRaw(gameActionId);
		}

		/// <summary>
		/// Returns the cached type, which changes only when Update runs.
		/// </summary>
		public InputType GetLastActiveControllerType()
		{
			return mActiveControllerType;
		}

		public bool LastControllerWasMouse()
		{
			return mActiveControllerType == InputType.Mouse;
		}

		public bool LastControllerWasKeyboard()
		{
			return mActiveControllerType == InputType.Keyboard;
		}

		public bool LastControllerWasMouseOrKeyboard()
		{
			return LastControllerWasMouse() || LastControllerWasKeyboard();
		}

		public bool LastControllerWasJoystick()
		{
			return mActiveControllerType == InputType.Joystick;
		}

		/// <summary>
		/// On PS4 and Xbox One the any-key callbacks fire on every frame a key is held. Elsewhere
		/// they fire once, on the first frame with no key held after a press. The list is copied
		/// before iterating so a callback can unregister itself. Callbacks receive a default
		/// InputActionEventData, not real event data.
		/// </summary>
		public void Update(IDeltaTime delta)
		{
			if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne)
			{
				if (UnityEngine.Input.anyKey)
				{
					foreach (var action in mAnyKeyActions.ToList())
						action(default(InputActionEventData));
				}
			}
			else
			{
				if (UnityEngine.Input.anyKey)
				{
					mAnyKeyDown = true;
				}
				if (!UnityEngine.Input.anyKey && mAnyKeyDown)
				{
					foreach (var action in mAnyKeyActions.ToList())
						action(default(InputActionEventData));
					mAnyKeyDown = false;
				}
			}
			// Runs after the any-key handling, so a controller switch detected this frame
			// re-applies maps after the callbacks have run.
			LastInputUpdate();
		}
	}
}
