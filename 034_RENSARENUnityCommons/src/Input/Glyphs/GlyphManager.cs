/*
 * Pushes glyph updates to bound actions. Bind files each delegate's Callback under its game action
 * id and, for every player, registers the Rewired hold callback of actions whose custom input is
 * timed; the returned GlyphBindingCollection undoes this through Unbind. Update resolves one
 * GlyphInfo per bound action id through GlyphResources for the active player and hands it to every
 * callback under that id.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rewired;

    public class GlyphManager : IGlyphManager
    {
        private GlyphResources mResources;
        private int mPlayerCount;
        private int mActivePlayer;
        /// <summary>
        /// Maps an action id to its callbacks. The same callback may appear more than once and is
        /// then called once per entry.
        /// </summary>
        private readonly Dictionary<int, List<Action<GlyphInfo>>> mGlyphBindings = new Dictionary<int, List<Action<GlyphInfo>>>();

        public GlyphManager(int playerCount)
        {
            mPlayerCount = playerCount;
            mResources = new GlyphResources();
        }

        /// <summary>
        /// Selects whose mappings GetGlyph reads; it starts as player 0.
        /// </summary>
        public void SetActivePlayer(int activePlayer)
        {
            mActivePlayer = activePlayer;
        }

        /// <summary>
        /// Same rule as GlyphBinding.IsAvailable, for callers that hold only the binding.
        /// </summary>
        public static bool IsAvailable(GlyphBinding binding, IInputManager inputManager)
        {
            if (binding.Availability == GlyphAvailability.All) return true;

            var glyphOnlyForGamepad = inputManager.LastControllerWasJoystick() && binding.Availability == GlyphAvailability.GamepadOnly;
            var glyphOnlyForKeyboard = inputManager.LastControllerWasMouseOrKeyboard() && binding.Availability == GlyphAvailability.KeyboardOnly;

            return glyphOnlyForGamepad || glyphOnlyForKeyboard;
        }

        #region IGlyphManager implementation

        public void Update()
        {
            // Callbacks must not call Bind or Unbind while this loop runs, because changing the
            // dictionary or a list during foreach throws InvalidOperationException.
            foreach (var element in mGlyphBindings)
            {
                var glyphInfo = GetGlyph(element.Key);

                foreach (var callback in element.Value)
                {
                    callback(glyphInfo);
                }
            }
        }

        public void Unbind(GlyphBindingDelegate glyphBindingDelegate)
        {
            // List.Remove drops only the first matching callback. An emptied list stays in the
            // dictionary, so Update still resolves that action's glyph but calls nothing.
            if (mGlyphBindings.ContainsKey(glyphBindingDelegate.GameActionId))
            {
                mGlyphBindings[glyphBindingDelegate.GameActionId].Remove(glyphBindingDelegate.Callback);
            }
            // The Rewired delegate is removed from every player, whether or not Bind registered it
            // there.
            for (var i = 0; i < mPlayerCount; i++)
            {
                var player = ReInput.players.GetPlayer(i);

                if (glyphBindingDelegate.RewiredIsPressedForCallback != null)
                {
                    player.RemoveInputEventDelegate(glyphBindingDelegate.RewiredIsPressedForCallback);
                }
            }
        }

        public IDisposable Bind(params GlyphBindingDelegate[] glyphBindingDelegates)
        {
            foreach (var binding in glyphBindingDelegates)
            {
                List<Action<GlyphInfo>> callbacks;
                if (!mGlyphBindings.TryGetValue(binding.GameActionId, out callbacks))
                {
                    callbacks = new List<Action<GlyphInfo>>();
                    mGlyphBindings.Add(binding.GameActionId, callbacks);
                }

                callbacks.Add(binding.Callback);
            }

            for (var i = 0; i < mPlayerCount; i++)
            {
                var player = ReInput.players.GetPlayer(i);

                foreach (var glyphBinding in glyphBindingDelegates)
                {
                    var action = InputActions.CustomInputs.FirstOrDefault(
                        m => m.RewiredActionId == glyphBinding.GameActionId);

                    // Only actions found in InputActions.CustomInputs whose event type counts as
                    // timed get the Rewired hold callback; others receive glyph updates alone.
                    if (action != null && InputManager.IsActionForTime(action.InputActionEventType))
                    {
                        if (glyphBinding.RewiredIsPressedForCallback != null)
                        {
                            player.AddInputEventDelegate(glyphBinding.RewiredIsPressedForCallback, UpdateLoopType.Update, action.RewiredActionId);

                            if (action.Parameters != null && action.Parameters.Length > 0)
                            {
                                // The first parameter of a timed action is taken as the hold
                                // duration. With several players it is written once per player,
                                // each time with the same value.
                                glyphBinding.HoldDuration = (float)action.Parameters[0];
                            }
                        }
                    }
                }
            }

            return new GlyphBindingCollection(this, glyphBindingDelegates);
        }

        public GlyphInfo GetGlyph(int gameActionId)
        {
            return mResources.GetGlyph(gameActionId, mActivePlayer);
        }

        #endregion
    }
}
