using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// General purpous binding class that fires a specified callback if the text on a specified element changes.
    /// </summary>
    public class TextChangedBinding : IBinding
    {
        /// <summary>
        /// Exactly one of mInput and mButton is set, depending on which constructor was used; the
        /// other stays null.
        /// </summary>
        private readonly ILogicInput mInput;
        private readonly ILogicImageButton mButton;
        private readonly Action<string> mCallback;

        /// <summary>
        /// Creates a new instance of <see cref="TextChangedBinding"/> that binds the specified callback to state changes on the specified button.
        /// </summary>
        /// <param name="button">The button to check for state.</param>
        /// <param name="callback">The callback to invoke.</param>
        public TextChangedBinding(ILogicImageButton button, Action<string> callback)
        {
            mButton = button;
            mCallback = callback;
        }

        /// <summary>
        /// Creates a new instance of <see cref="TextChangedBinding"/> that binds the specified callback to state changes on the specified input.
        /// </summary>
        /// <param name="input">The input to check for state.</param>
        /// <param name="callback">The callback to invoke.</param>
        public TextChangedBinding(ILogicInput input, Action<string> callback)
        {
            mInput = input;
            mCallback = callback;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Dispose only unsubscribes whichever element is set; removing a handler that was
            // never added has no effect.
            if(mButton != null)
                mButton.TextChanged -= OnTextChanged;
            if(mInput != null)
                mInput.TextChanged -= OnTextChanged;
        }

        /// <inheritdoc />
        public void Initialize()
        {
            // Nothing is observed until Initialize runs; calling it twice subscribes twice and
            // fires the callback twice per change.
            if(mButton != null)
                mButton.TextChanged += OnTextChanged;
            if(mInput != null)
                mInput.TextChanged += OnTextChanged;
        }

        /// <summary>
        /// Handler for the button's event arguments; it forwards e.Value.
        /// </summary>
        private void OnTextChanged(object sender, ValueChangedEventArgs<string> e)
        {
            mCallback(e.Value);
        }

        /// <summary>
        /// Handler for the input's event arguments; it forwards NewValue.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            mCallback(e.NewValue);
        }
    }
}
