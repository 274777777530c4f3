/*
 * Drives three manual chains (Inactive, MouseOver, Pressed) from a button's mouse and enabled
 * events. Each public constructor runs shared setup for hover and enabled, then adds press
 * handling for a checkbox, a radio button or a plain element. Flags keep each chain from being
 * restarted in the same direction. A press hides hover, and releasing restores it if the cursor is
 * still over the button.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations.StateAnimations
{
	public class ButtonStateAnimations : IButtonStateAnimations, IBinding
	{
		private readonly BindingRepository mBindings;
		private readonly ManualAnimationChain mInactive;
		private readonly ManualAnimationChain mMouseOver;
		private readonly ManualAnimationChain mPressed;
		/// <summary>
		/// Whether the hover chain was last run forward; the guards in OnMouseEnter and
		/// OnMouseLeave depend on it.
		/// </summary>
		private bool mMouseEntered;
		private bool mIsPressed;
		/// <summary>
		/// Where the real cursor is, kept apart from mMouseEntered so hover can return on mouse up
		/// after a press cleared it.
		/// </summary>
		private bool mCursorOver;

		public ButtonStateAnimations(ILogicCheckbox checkbox, AnimationRepository animations, BindingRepository bindings)
			: this(checkbox, animations, bindings, false)
		{
			// Mouse down uses the toggled value so Pressed moves at once; a matching ValueChanged
			// afterwards is then ignored by the mIsPressed guards.
			mBindings.MouseDown(checkbox, () => OnValueChanged(!checkbox.Value));
			mBindings.ValueChanged(checkbox, OnValueChanged);
		}

		public ButtonStateAnimations(ILogicRadioButton radioButton, AnimationRepository animations, BindingRepository bindings)
			: this(radioButton, animations, bindings, false)
		{
			// A radio button presses on mouse down but is released only by a ValueChanged of
			// false.
			mBindings.MouseDown(radioButton, OnPressed);
			mBindings.ValueChanged(radioButton, OnValueChanged);
		}

		private void OnValueChanged(bool value)
		{
			if (value)
				OnPressed();
			else
				OnReleased();
		}

		public ButtonStateAnimations(ILogicElement button, AnimationRepository animations, BindingRepository bindings)
			: this(button, animations, bindings, false)
		{
			mBindings.MouseDown(button, OnPressed);
			mBindings.MouseUp(button, OnReleased);
		}

		/// <summary>
		/// The bool only tells this shared overload apart. Its MouseDown and MouseUp handlers are
		/// added on top of those that each public constructor registers afterwards.
		/// </summary>
		private ButtonStateAnimations(ILogicElement button, AnimationRepository animations, BindingRepository bindings, bool commonSetup)
		{
			mBindings = bindings;
			mInactive = animations.CreateManual();
			mMouseOver = animations.CreateManual();
			mPressed = animations.CreateManual();
			mBindings.MouseEnter(button, () => { mCursorOver = true; OnMouseEnter(); });
			mBindings.MouseLeave(button, () => { mCursorOver = false; OnMouseLeave(); });
			mBindings.Enabled(button, OnEnabled);
			mBindings.MouseDown(button, OnMouseDown);
			mBindings.MouseUp(button, OnMouseUp);
		}

		private void OnMouseUp()
		{
			if (mCursorOver)
				OnMouseEnter();
		}

		private void OnMouseDown()
		{
			OnMouseLeave();
		}

		private void OnEnabled(bool isEnabled)
		{
			if (!isEnabled)
			{
				// Disabling first reverses hover and press, so neither chain stays forward on a
				// disabled button.
				if (mMouseEntered)
					OnMouseLeave();

				if (mIsPressed)
					OnReleased();
			}

			// Inactive runs forward when disabled and backward when enabled, on every report,
			// repeated ones included.
			mInactive.Start(isEnabled ? AnimationDirection.Backward : AnimationDirection.Forward);
		}

		private void OnReleased()
		{
			// Makes releases idempotent, so Pressed runs backward once per press.
			if (!mIsPressed)
				return;

			mIsPressed = false;
			mPressed.Start(AnimationDirection.Backward);
		}

		private void OnPressed()
		{
			// Makes presses idempotent, so a press reported by both mouse down and ValueChanged
			// runs Pressed forward once.
			if (mIsPressed)
				return;

			mIsPressed = true;
			mPressed.Start(AnimationDirection.Forward);
		}

		private void OnMouseLeave()
		{
			if (!mMouseEntered)
				return;

			mMouseOver.Start(AnimationDirection.Backward);
			mMouseEntered = false;
		}

		private void OnMouseEnter()
		{
			if (mMouseEntered)
				return;

			mMouseEntered = true;
			mMouseOver.Start(AnimationDirection.Forward);
		}

		public IAnimationChain Inactive
		{
			get { return mInactive; }
		}

		public IAnimationChain MouseOver
		{
			get { return mMouseOver; }
		}

		public IAnimationChain Pressed
		{
			get { return mPressed; }
		}

		/// <summary>
		/// OnMouseUp may run hover forward if the cursor is over, and OnMouseLeave then reverses
		/// it, so hover always ends off; the press state is left unchanged.
		/// </summary>
		public void Reset()
		{
			OnMouseUp();
			OnMouseLeave();
		}

		public void Dispose()
		{
			mMouseOver.Dispose();
			mInactive.Dispose();
			mPressed.Dispose();
		}

		/// <summary>
		/// Empty, since the constructors register every binding.
		/// </summary>
		public void Initialize()
		{
		}
	}
}
