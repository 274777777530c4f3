/*
 * Image button element that forwards text, background sprites for the normal, hover and pressed
 * states, colors and size to its connection component. Text changes surface as TextChanged, whose
 * handlers are attached directly to the text content component's ValueChanged event rather than
 * stored here. The background image and the text are the two content components reported to the
 * base class.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicImageButton : ALocalizedLogicElement, ILogicImageButton
    {
        public LogicImageButton(ILogicElement parent, string path)
            : base(parent, path)
        {
        }

        private IImageButtonLogicConnectionComponent ConnectionComponent
        {
            get { return ConnectorComponent as IImageButtonLogicConnectionComponent; }
        }

        public string Text
        {
            get { return ConnectionComponent.Text.Value; }
            set { ConnectionComponent.Text.Value = value; }
        }

        /// <summary>
        /// No delegate is kept here; add and remove act on the ValueChanged event of whichever text
        /// component the connector holds at the moment of the call.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<string>> TextChanged
        {
            add { ConnectionComponent.Text.ValueChanged += value; }
            remove { ConnectionComponent.Text.ValueChanged -= value; }
        }

        public string Background
        {
            get { return ConnectionComponent.Background; }
            // The name is written twice, to the component's Background field and to the background
            // content component's Value, while the getter reads only the former.
            set
            {
                ConnectionComponent.Background = value;
                ConnectionComponent.BackgroundComponent.Value = value;
            }
        }

        public UnityEngine.Color BackgroundColor
        {
            get { return ConnectionComponent.BackgroundComponent.Color; }
            set { ConnectionComponent.BackgroundComponent.Color = value; }
        }

        public UnityEngine.Color TextColor
        {
            get { return ConnectionComponent.Text.Color; }
            set { ConnectionComponent.Text.Color = value; }
        }


        public string BackgroundHover
        {
            get { return ConnectionComponent.BackgroundHover; }
            set { ConnectionComponent.BackgroundHover = value; }
        }

        public string BackgroundPressed
        {
            get { return ConnectionComponent.BackgroundPressed; }
            set { ConnectionComponent.BackgroundPressed = value; }
        }

        /// <summary>
        /// Size is read-only here and is taken from the background content component.
        /// </summary>
        public Vector2 Size
        {
            get { return ConnectionComponent.BackgroundComponent.Size;}
        }

        /// <summary>
        /// Lazy iterator that yields the background component first, then the text.
        /// </summary>
        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield return ConnectionComponent.BackgroundComponent;
                yield return ConnectionComponent.Text;
            }
        }

    }
}
