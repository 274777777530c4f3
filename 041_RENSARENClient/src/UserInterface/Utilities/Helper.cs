/*
 * Static extension helpers for the user interface, with no mutable state of their own: their
 * results depend only on the arguments, the constants below and the runtime platform. The Log and
 * Alternate helpers wrap delegates in new delegates. The Bind helpers register handlers on a
 * BindingRepository that turn a boolean, an observable value or mouse events into configured
 * colors, visibility, rotation or scale. The BindChangeEffect overloads register three linear
 * animations on an AnimationRepository whenever a watched value changes. The last helpers format a
 * countdown and pick the tap or click continue prompt from the platform.
 */
namespace RENSAREN.Client.UserInterface.Utilities
{
    using System;

    using RENSAREN.Client.Interfaces.Configuration;
    using RENSAREN.Client.UserInterface.Animations;
    using RENSAREN.Core.Compability.Logging;
    using RENSAREN.ServerClientCommons.Interfaces;
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    using UnityEngine;

    using Color = UnityEngine.Color;

    /// <summary>
    /// Holds a bunch of small user interface helper extension methods
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Walks up through the transform parents and prepends each name with a slash, so an object
        /// "C" under "B" under root "A" yields "A/B/C". Reassigning the parameter only moves the
        /// local reference; the caller's object is untouched.
        /// </summary>
        [Obsolete("Use GameObjectExtension GetFullHierarchy instead")]
        public static string GetNamePath(this GameObject gameObject)
        {
            string path = gameObject.name;
            while (gameObject.transform.parent != null)
            {
                gameObject = gameObject.transform.parent.gameObject;
                path = gameObject.name + "/" + path;
            }
            return path;
        }

        /// <summary>
        /// Copies the four fields one to one, so X and Y become the Unity rect's position and Width
        /// and Height its size.
        /// </summary>
        public static Rect ToUnity(this Rectangle rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// The returned action captures the elements array and, on each call, assigns the given
        /// color to the elements through Apply.
        /// </summary>
        public static Action<Color> ColorsOf(params ILogicColoredElement[] elements) => (color) => elements.Apply(e => e.Color = color);

        /// <summary>
        /// The original action runs first and the value is logged only after it returns, so an
        /// exception from the original skips the log line. The value is format argument 0.
        /// </summary>
        public static Action<T> Log<T>(this Action<T> original, string format)
        {
            return v =>
            {
                original(v);
                Logger.Info(format, v);
            };
        }
        /// <summary>
        /// Same order as the generic overload: the action runs first and the fixed message is
        /// logged only if it returns normally.
        /// </summary>
        public static Action Log(this Action original, string message)
        {
            return () =>
            {
                original();
                Logger.Info(message);
            };
        }
        /// <summary>
        /// Format arguments are the two parameters followed by the result, so the format can use
        /// {0}, {1} and {2}. The result is returned unchanged after logging.
        /// </summary>
        public static Func<T1, T2, TResult> Log<T1, T2, TResult>(this Func<T1, T2, TResult> original, string format)
        {
            return (p1, p2) =>
            {
                var result = original(p1, p2);
                Logger.Info(format, p1, p2, result);
                return result;
            };
        }
        /// <summary>
        /// Same as the two-parameter overload, with the result as format argument 3.
        /// </summary>
        public static Func<T1, T2, T3, TResult> Log<T1, T2, T3, TResult>(this Func<T1, T2, T3, TResult> original, string format)
        {
            return (p1, p2, p3) =>
            {
                var result = original(p1, p2, p3);
                Logger.Info(format, p1, p2, p3, result);
                return result;
            };
        }
        /// <summary>
        /// Returns an function that calls this, with the boolean passed to the specified colors.
        /// </summary>
        public static Action<bool> Alternate(this Action<Color> self, RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color trueColor, RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color falseColor)
        {
            // Converts both game-world colors to Unity colors once, when the wrapper is built,
            // then delegates to the Unity-color overload.
            return self.Alternate(trueColor.ToUnity(), falseColor.ToUnity());
        }
        /// <summary>
        /// Returns an function that calls this, with the boolean passed to the specified colors.
        /// </summary>
        public static Action<bool> Alternate(this Action<Color> self, Color trueColor, Color falseColor)
        {
            // Example: Alternate(set, green, red) gives an action where true calls set(green) and
            // false calls set(red).
            return v => self(v ? trueColor : falseColor);
        }

        /// <summary>
        /// Format arguments are the parameter as {0} and the result as {1}; logging happens after
        /// the function returns.
        /// </summary>
        public static Func<T1, TResult> Log<T1, TResult>(this Func<T1, TResult> original, string format)
        {
            return p1 =>
            {
                var result = original(p1);
                Logger.Info(format, p1, result);
                return result;
            };
        }

        /// <summary>
        /// Re-evaluated whenever isEnabled changes: disabled always gives DisabledColor, whatever
        /// friend is. Enabled picks FriendColor when friend is true, otherwise FoeColor; for
        /// example friend false and enabled true gives FoeColor.
        /// </summary>
        public static void BindFriendFoeColors(this BindingRepository self, bool friend, IObservableValue<bool> isEnabled, ILogicSprite sprite, IUiConfiguration configuration)
        {
            self.Bind(isEnabled, sprite.Color(), (enabled) => enabled ? friend ? configuration.FriendColor.ToUnity() : configuration.FoeColor.ToUnity() : configuration.DisabledColor.ToUnity());
        }
        /// <summary>
        /// The friend flag is fixed, so the color is chosen once through BindColorOnce and never
        /// follows later changes.
        /// </summary>
        public static void BindFriendFoeColors(this BindingRepository self, bool friend, ILogicSprite sprite, IUiConfiguration configuration)
        {
            self.BindColorOnce(friend, sprite.Color(), configuration.FriendColor.ToUnity(), configuration.FoeColor.ToUnity());
        }
        /// <summary>
        /// Same as the sprite overload, but targets a simple texture's color.
        /// </summary>
        public static void BindFriendFoeColors(this BindingRepository self, bool friend, ILogicSimpleTexture texture, IUiConfiguration configuration)
        {
            self.BindColorOnce(friend, texture.Color(), configuration.FriendColor.ToUnity(), configuration.FoeColor.ToUnity());
        }
        /// <summary>
        /// The friend flag is observable, so BindColor switches between FriendColor and FoeColor on
        /// each change; there is no disabled state here.
        /// </summary>
        public static void BindFriendFoeColors(this BindingRepository self, IObservableValue<bool> friend, ILogicSprite sprite, IUiConfiguration configuration)
        {
            self.BindColor(friend, sprite.Color(), configuration.FriendColor.ToUnity(), configuration.FoeColor.ToUnity());
        }

        /// <summary>
        /// Shows the overlay on mouse enter and hides it on mouse leave.
        /// </summary>
        public static void BindHover(this BindingRepository bindings, ILogicElement element, ILogicElement overlay)
        {
            bindings.MouseEnter(element, () => overlay.Visible = true);
            bindings.MouseLeave(element, () => overlay.Visible = false);
        }
        /// <summary>
        /// Each handler reads the overlay's current color at event time and passes it through Alpha
        /// with the configured enter or leave value.
        /// </summary>
        public static void BindHoverColor(this BindingRepository bindings, ILogicElement element, ILogicSpriteBase overlay, IUiConfiguration configuration)
        {
            bindings.MouseEnter(element, () => overlay.Color = overlay.Color.Alpha(configuration.MouseEnterAlpha));
            bindings.MouseLeave(element, () => overlay.Color = overlay.Color.Alpha(configuration.MouseLeaveAlpha));
        }

        /// <summary>
        /// The handler receives the toggle state on each click and sets one of the two given
        /// rotations on the target.
        /// </summary>
        public static void BindToggleRotate(this BindingRepository bindings, ILogicElement element, ILogicElement target, float trueRotation, float falseRotation)
        {
            bindings.ToggleClick(element, state => target.Rotation = state ? trueRotation : falseRotation);
        }

        /// <summary>
        /// Registers hover visibility plus two separate value handlers: checked rotates the target
        /// to 180 and scales the icon by the given factor, while unchecked returns to 0 and scale
        /// 1.
        /// </summary>
        public static void BindCombatUIToggleButton(this BindingRepository bindings, ILogicCheckbox source, ILogicElement overlay, ILogicElement rotationTarget, ILogicSimpleTexture icon, float scale)
        {
            bindings.BindHover(source, overlay);
            bindings.ValueChanged(source, v => rotationTarget.Rotation = v ? 180 : 0);
            bindings.ValueChanged(source, v => icon.Scale = v ? scale : 1f);
        }

        /// <summary>
        /// Press sets the icon to the given scale and release resets it to 1.
        /// </summary>
        public static void BindCombatUIClickButton(this BindingRepository bindings, ILogicElement source, ILogicSimpleTexture icon, float scale)
        {
            bindings.MouseDown(source, () => icon.Scale = scale);
            bindings.MouseUp(source, () => icon.Scale = 1f);
        }
        /// <summary>
        /// Same press and release behaviour as the texture overload, for a sprite icon.
        /// </summary>
        public static void BindCombatUIClickButton(this BindingRepository bindings, ILogicElement source, ILogicSprite icon, float scale)
        {
            bindings.MouseDown(source, () => icon.Scale = scale);
            bindings.MouseUp(source, () => icon.Scale = 1f);
        }

        /// <summary>
        /// Enabled shows AetherColor and disabled shows DisabledColor, updated on each change of
        /// isEnabled.
        /// </summary>
        public static void BindAetherColors(this BindingRepository self, IObservableValue<bool> isEnabled, ILogicSprite sprite, IUiConfiguration configuration)
        {
            self.BindColor(isEnabled, sprite.Color(), configuration.AetherColor.ToUnity(), configuration.DisabledColor.ToUnity());
        }
        /// <summary>
        /// Same as BindAetherColors but with BeigeColor as the enabled color.
        /// </summary>
        public static void BindBeigeColors(this BindingRepository self, IObservableValue<bool> isEnabled, ILogicSpriteBase sprite, IUiConfiguration configuration)
        {
            self.BindColor(isEnabled, sprite.Color(), configuration.BeigeColor.ToUnity(), configuration.DisabledColor.ToUnity());
        }

        #region Link Effect

        /// <summary>
        /// Durations in seconds for character targets: the highlight fades over 1.25, the scale
        /// animation runs 0.75 and the white flash fades over 1.00.
        /// </summary>
        private const float COLOR_FADE_OUT_DURATION_CHAR = 1.25f;
        private const float OBJECT_SCALE_DURATION_CHAR = 0.75f;
        private const float OBJECT_FADE_DURATION_CHAR = 1.00f;

        /// <summary>
        /// Durations in seconds for ship targets: 2.00, 0.75 and 1.50 for the same three
        /// animations.
        /// </summary>
        private const float COLOR_FADE_OUT_DURATION_SHIP = 2.00f;
        private const float OBJECT_SCALE_DURATION_SHIP = 0.75f;
        private const float OBJECT_FADE_DURATION_SHIP = 1.50f;
        /// <summary>
        /// Starts from character durations and replaces all three with ship durations when isShip
        /// is true, so a ship runs 2.00, 0.75 and 1.50 seconds against 1.25, 0.75 and 1.00. All
        /// three Linear calls share the property and trigger, so one qualifying change starts all
        /// three animations together.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<string> property, Func<string, string, bool> trigger, 
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        {
            var color = configuration.HighlightAetherColor;

            float solidTime = COLOR_FADE_OUT_DURATION_CHAR;
            float scaleBackTime = OBJECT_SCALE_DURATION_CHAR;
            float fadeTime = OBJECT_FADE_DURATION_CHAR;

            if (isShip)
            {
                solidTime = COLOR_FADE_OUT_DURATION_SHIP;
                scaleBackTime = OBJECT_SCALE_DURATION_SHIP;
                fadeTime = OBJECT_FADE_DURATION_SHIP;
            }

            // Animates the color sprite from the highlight color converted with 0.75 to the same
            // color converted with 0, over solidTime.
            self.Linear(
                property, trigger, colorSprite.Color(), color.ToUnity(0.75f), color.ToUnity(0),
                solidTime);
            self.Linear(
                property, trigger, objectSprite.Scale(), OBJECT_SCALE_DURATION_SHIP, OBJECT_FADE_DURATION_SHIP,
                scaleBackTime);
            // Fades the object sprite from opaque white to fully transparent white over fadeTime.
            self.Linear(
                property, trigger, objectSprite.Color(), Color.white, Color.white.Alpha(0),
                fadeTime);
        }
        /// <summary>
        /// Same three animations and durations as the string overload, for an int property.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<int> property, Func<int, int, bool> trigger,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        {
            var color = configuration.HighlightAetherColor;

            float solidTime = COLOR_FADE_OUT_DURATION_CHAR;
            float scaleBackTime = OBJECT_SCALE_DURATION_CHAR;
            float fadeTime = OBJECT_FADE_DURATION_CHAR;

            if (isShip)
            {
                solidTime = COLOR_FADE_OUT_DURATION_SHIP;
                scaleBackTime = OBJECT_SCALE_DURATION_SHIP;
                fadeTime = OBJECT_FADE_DURATION_SHIP;
            }

            self.Linear(
                property, trigger, colorSprite.Color(), color.ToUnity(0.75f), color.ToUnity(0),
                solidTime);
            self.Linear(
                property, trigger, objectSprite.Scale(), OBJECT_SCALE_DURATION_SHIP, OBJECT_FADE_DURATION_SHIP,
                scaleBackTime);
            self.Linear(
                property, trigger, objectSprite.Color(), Color.white, Color.white.Alpha(0),
                fadeTime);
        }
        /// <summary>
        /// Same three animations and durations as the string overload, for a bool property.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<bool> property, Func<bool, bool, bool> trigger,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        {
            var color = configuration.HighlightAetherColor;

            float solidTime = COLOR_FADE_OUT_DURATION_CHAR;
            float scaleBackTime = OBJECT_SCALE_DURATION_CHAR;
            float fadeTime = OBJECT_FADE_DURATION_CHAR;

            if (isShip)
            {
                solidTime = COLOR_FADE_OUT_DURATION_SHIP;
                scaleBackTime = OBJECT_SCALE_DURATION_SHIP;
                fadeTime = OBJECT_FADE_DURATION_SHIP;
            }

            self.Linear(
                property, trigger, colorSprite.Color(), color.ToUnity(0.75f), color.ToUnity(0),
                solidTime);
            self.Linear(
                property, trigger, objectSprite.Scale(), OBJECT_SCALE_DURATION_SHIP, OBJECT_FADE_DURATION_SHIP,
                scaleBackTime);
            self.Linear(
                property, trigger, objectSprite.Color(), Color.white, Color.white.Alpha(0),
                fadeTime);
        }
        /// <summary>
        /// Same three animations and durations as the float overload's siblings, for a float
        /// property.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<float> property, Func<float, float, bool> trigger,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        {
            var color = configuration.HighlightAetherColor;

            float solidTime = COLOR_FADE_OUT_DURATION_CHAR;
            float scaleBackTime = OBJECT_SCALE_DURATION_CHAR;
            float fadeTime = OBJECT_FADE_DURATION_CHAR;

            if (isShip)
            {
                solidTime = COLOR_FADE_OUT_DURATION_SHIP;
                scaleBackTime = OBJECT_SCALE_DURATION_SHIP;
                fadeTime = OBJECT_FADE_DURATION_SHIP;
            }

            self.Linear(
                property, trigger, colorSprite.Color(), color.ToUnity(0.75f), color.ToUnity(0),
                solidTime);
            self.Linear(
                property, trigger, objectSprite.Scale(), OBJECT_SCALE_DURATION_SHIP, OBJECT_FADE_DURATION_SHIP,
                scaleBackTime);
            self.Linear(
                property, trigger, objectSprite.Color(), Color.white, Color.white.Alpha(0),
                fadeTime);
        }
        /// <summary>
        /// Same three animations and durations as the string overload, for an AetherValue property.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<AetherValue> property, Func<AetherValue, AetherValue, bool> trigger,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        {
            var color = configuration.HighlightAetherColor;

            float solidTime = COLOR_FADE_OUT_DURATION_CHAR;
            float scaleBackTime = OBJECT_SCALE_DURATION_CHAR;
            float fadeTime = OBJECT_FADE_DURATION_CHAR;

            if (isShip)
            {
                solidTime = COLOR_FADE_OUT_DURATION_SHIP;
                scaleBackTime = OBJECT_SCALE_DURATION_SHIP;
                fadeTime = OBJECT_FADE_DURATION_SHIP;
            }

            self.Linear(
                property, trigger, colorSprite.Color(), color.ToUnity(0.75f), color.ToUnity(0),
                solidTime);
            self.Linear(
                property, trigger, objectSprite.Scale(), OBJECT_SCALE_DURATION_SHIP, OBJECT_FADE_DURATION_SHIP,
                scaleBackTime);
            self.Linear(
                property, trigger, objectSprite.Color(), Color.white, Color.white.Alpha(0),
                fadeTime);
        }
        /// <summary>
        /// The trigger ignores both arguments and returns true, so every change of the property
        /// starts the effect.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<string> property,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        { self.BindChangeEffect(property, (O, o) => true, colorSprite, objectSprite, configuration, isShip); }
        /// <summary>
        /// Int version of the always-true trigger.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<int> property,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        { self.BindChangeEffect(property, (O, o) => true, colorSprite, objectSprite, configuration, isShip); }
        /// <summary>
        /// Float version of the always-true trigger.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<float> property,
                   ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        { self.BindChangeEffect(property, (O, o) => true, colorSprite, objectSprite, configuration, isShip); }
        /// <summary>
        /// AetherValue version of the always-true trigger.
        /// </summary>
        public static void BindChangeEffect(this AnimationRepository self, IObservableValue<AetherValue> property,
            ILogicSprite colorSprite, ILogicSprite objectSprite, IUiConfiguration configuration, bool isShip)
        { self.BindChangeEffect(property, (O, o) => true, colorSprite, objectSprite, configuration, isShip); }

        #endregion
        /// <summary>
        /// One day or more shows TotalDays rounded to a whole number, so 1.6 days gives "2 Days".
        /// Under a day, only the Hours, Minutes and Seconds components are shown as two-digit
        /// fields, so 3h 5m 9s gives "03:05:09" and fractions of a second are dropped.
        /// </summary>
        public static string FormatCountDown(this TimeSpan timeToZero)
        {
            if (timeToZero.TotalDays >= 1)
                return String.Format("{0:0} Days", timeToZero.TotalDays);
            return String.Format("{0:00}:{1:00}:{2:00}", timeToZero.Hours, timeToZero.Minutes, timeToZero.Seconds);
        }
        /// <summary>
        /// Only the sprite for the current platform is set: mobile sets tapToContinue, other
        /// platforms set clickToContinue, and the other sprite's visibility is left as it was.
        /// </summary>
        public static void SetContinueGraphicState(bool state, ILogicSprite tapToContinue, ILogicSprite clickToContinue)
        {
            var isMobile = ClientRuntimePlatform.Instance.IsMobile;

            if (isMobile)
                tapToContinue.Visible = state;
            else 
                clickToContinue.Visible = state;
        }

        /// <summary>
        /// Uses the same mobile check as SetContinueGraphicState, so the text matches whichever
        /// sprite that method shows.
        /// </summary>
        public static string SetContinueText()
        {
            var isMobile = ClientRuntimePlatform.Instance.IsMobile;
            return isMobile ? "TAP TO CONTINUE" : "CLICK TO CONTINUE";
        }
    }
}
