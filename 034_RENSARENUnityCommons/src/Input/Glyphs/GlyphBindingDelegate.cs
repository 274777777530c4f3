/*
 * Pairs a game action id with a glyph callback and an optional hold-progress callback. The
 * constructor always wraps the latter in RewiredIsPressedForCallback, which GlyphManager.Bind
 * registers on Rewired players for timed actions. Each event then reports the seconds pressed
 * together with HoldDuration, which stays zero until Bind copies it from the action's first
 * parameter.
 */
namespace RENSAREN.UnityCommons.Input.Glyphs
{
    using System;
    using Dalvevio.Unity;
    using Rewired;

    public class GlyphBindingDelegate
    {
        public Action<GlyphInfo> Callback { get; private set; }
        public Action<InputActionEventData> RewiredIsPressedForCallback { get; private set; }
        public Action<float, float> IsPressedForCallback { get; private set; }
        public float HoldDuration { get; set; }
        public int GameActionId { get; private set; }

        public GlyphBindingDelegate(int gameActionId, Action<GlyphInfo> callback, Action<float, float> isPressedForCallback = null)
        {
            GameActionId = gameActionId;
            Callback = callback;
            IsPressedForCallback = isPressedForCallback;
            RewiredIsPressedForCallback = PressedForCallbackActionCallback;
        }

        private void PressedForCallbackActionCallback(InputActionEventData data)
        {
            if (IsPressedForCallback != null)
                IsPressedForCallback((float)data.GetButtonTimePressed(), HoldDuration);
        }
    }
}
