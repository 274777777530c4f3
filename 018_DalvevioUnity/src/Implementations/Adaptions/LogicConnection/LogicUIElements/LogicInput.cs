/*
 * Text input element that forwards caption, text, character limit, selection, background and
 * keyboard type to its connection component. It keeps its own delegates for the TextChanged and
 * TextSubmitted events. The public Invoke methods raise those events, so raising them is left to
 * the caller. Dispose runs the base cleanup first and then drops both delegates, so no subscriber
 * stays referenced by this element.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicInput : ALogicElement, ILogicInput
    {
        public LogicInput(ILogicElement parent, string path) : base(parent, path)
        {
        }

        /// <summary>
        /// An as cast: a component that is not an input component gives null, and property access
        /// then throws.
        /// </summary>
        private IInputLogicConnectionComponent ConnectionComponent
        {
            get { return ConnectorComponent as IInputLogicConnectionComponent; }
        }

        public String Caption
        {
            get { return ConnectionComponent.Caption.Value; }
            set { ConnectionComponent.Caption.Value = value; }
        }

        /// <summary>
        /// Backing delegate for TextChanged; it is null when nobody is subscribed.
        /// </summary>
        private EventHandler<TextChangedEventArgs> mOnTextChangedDelegate;
        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            // Synchronized locks on this instance, so concurrent add and remove calls do not lose
            // each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnTextChangedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnTextChangedDelegate -= value; }
        }

        /// <summary>
        /// Raises TextChanged with both the old and the new text, and does nothing when no handler
        /// is attached.
        /// </summary>
        public void InvokeOnTextChanged(string oldValue, string newValue)
        {
            if (mOnTextChangedDelegate != null)
            {
                mOnTextChangedDelegate(this, new TextChangedEventArgs(oldValue, newValue));
            }
        }

        private EventHandler<TextSubmittedEventArgs> mOnTextSubmittedDelegate;
        public event EventHandler<TextSubmittedEventArgs> TextSubmitted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnTextSubmittedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnTextSubmittedDelegate -= value; }
        }

        /// <summary>
        /// Follows the same pattern for submission, carrying only the submitted string.
        /// </summary>
        public void InvokeOnTextSubmitted(string value)
        {
            if (mOnTextSubmittedDelegate != null)
            {
                mOnTextSubmittedDelegate(this, new TextSubmittedEventArgs(value));
            }
        }

        /// <summary>
        /// Text is a plain string on the component, unlike Caption, which goes through a content
        /// component's Value.
        /// </summary>
        public string Text
        {
            get { return ConnectionComponent.Text; }
            set { ConnectionComponent.Text = value; }
        }

        public int CharacterLimit
        {
            get { return ConnectionComponent.CharacterLimit; }
            set { ConnectionComponent.CharacterLimit = value; }
        }

        public bool Selected
        {
            get { return ConnectionComponent.Selected; }
            set { ConnectionComponent.Selected = value; }
        }

        public string Background
        {
            get { return ConnectionComponent.Background.Value; }
            set { ConnectionComponent.Background.Value = value; }
        }

        public UnityEngine.Color BackgroundColor
        {
            get { return ConnectionComponent.Background.Color; }
            set { ConnectionComponent.Background.Color = value; }
        }


        public KeyboardType KeyboardType
        {
            get { return ConnectionComponent.KeyboardType; }
            set { ConnectionComponent.KeyboardType = value; }
        }

        public void SetValidator(Func<string, char, char> validator)
        {
        }

        /// <summary>
        /// Yields Caption, then Background; the entered text itself is not a content component
        /// here.
        /// </summary>
        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield return ConnectionComponent.Caption;
                yield return ConnectionComponent.Background;
            }
        }

        /// <summary>
        /// Clears both delegates after the base cleanup, so this element no longer holds references
        /// to its subscribers.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            mOnTextChangedDelegate = null;
            mOnTextSubmittedDelegate = null;
        }
    }
}
