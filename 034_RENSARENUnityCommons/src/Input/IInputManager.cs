/*
 * Central input system contract. It keeps a stack of input maps that can be changed, pushed,
 * popped or locked. It answers button and axis queries by game action id and tracks which
 * controller type was used last. It raises events when controllers connect, disconnect or change,
 * and when the active map changes. Extending IUpdatableSystem, it is driven by regular updates.
 */
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.ScriptableObjects;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input
{
    public interface IInputManager : IUpdatableSystem
    {
        event Action ControllerConnected;
        event Action ControllerDisconnected;
        event Action<InputType> ActiveControllerChanged;
        event Action<InputMapObject> ActiveInputMapChanged;

        int PlayerCount { get; }
        int ActivePlayer { get; }
	    bool IsSimulatedCursorVisible { get; }

		void EnableController(bool enable);

        void SwitchActivePlayer(int playerId);

        void AddGlobalMap(InputMap map);

        void ChangeMap(params InputMap[] maps);

        /// <summary>
        /// Both PushMap overloads return an InputMapObject handle, which is what PopMap later
        /// takes. The second overload groups its maps by InputType.
        /// </summary>
        InputMapObject PushMap(params InputMap[] maps);

        InputMapObject PushMap(params KeyValuePair<InputType, InputMap[]>[] maps);

        void PopMap(InputMapObject inputMapObject);

        /// <summary>
        /// Register returns an IDisposable, while Unregister removes a single delegate.
        /// </summary>
        IDisposable Register(params InputActionDelegate[] inputActions);

        void Unregister(InputActionDelegate inputAction);

        void DeactivateInputMaps();

        void ReactivateInputMaps();

        /// <summary>
        /// includeInactiveMaps defaults to false on all three button queries.
        /// </summary>
        bool GetButtonDown(int gameActionId, bool includeInactiveMaps = false);

        bool GetButtonUp(int gameActionId, bool includeInactiveMaps = false);

        bool GetButton(int gameActionId, bool includeInactiveMaps = false);

        bool IsInputMapActive(InputMap inputMap);

        float GetAxis(int gameActionId);

        InputType GetLastActiveControllerType();

        bool LastControllerWasMouse();
        bool LastControllerWasKeyboard();
        bool LastControllerWasMouseOrKeyboard();
        bool LastControllerWasJoystick();

        /// <summary>
        /// Glyphs is marked CanBeNull, so check it before use.
        /// </summary>
        [CanBeNull]
        IGlyphManager Glyphs { get; }

        bool HasMouseController();
        void SetInputController([NotNull] IInputController controller);
        InputMapObject GetCurrentInputMapObject();

        bool HasSimulatedCursor();
        void SetSimulatedCursorVisible(bool visible);

        /// <summary>
        /// LockMapStack takes the maps to lock with, IsLocked reports the state, and UnlockMapStack
        /// takes no argument.
        /// </summary>
        void LockMapStack(InputMap[] lockMaps);

        void UnlockMapStack();

        bool IsLocked { get;}
    }
}
