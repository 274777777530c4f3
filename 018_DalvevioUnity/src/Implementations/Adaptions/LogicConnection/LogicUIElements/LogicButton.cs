/*
 * Wraps a button's connection component behind plain properties, so callers set text, background
 * image, tint, size and per-state colors without touching the component. Each property reads and
 * writes straight through to the component on every access, and nothing is cached here. Text and
 * background are separate content components, and both are handed to the base class through
 * BaseContentComponents.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Logging;
using System.Collections.Generic;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicButton : ALocalizedLogicElement, ILogicButton
    {
        public LogicButton(ILogicElement parent, string path)
            : base(parent, path)
        {
        }

        /// <summary>
        /// Casts the base connector with as, so a component of another type gives null and every
        /// property below then throws a NullReferenceException on access.
        /// </summary>
        private IButtonLogicConnectionComponent ConnectorComponent
        {
            get { return base.ConnectorComponent as IButtonLogicConnectionComponent; }
        }

        public string Text
        {
            get { return ConnectorComponent.Text.Value; }
            set { ConnectorComponent.Text.Value = value; }
        }

        public string Background
        {
            get { return ConnectorComponent.Background.Value; }
            set { ConnectorComponent.Background.Value = value; }
        }

        /// <summary>
        /// Color and Size both live on the background content component, not on the button
        /// component itself.
        /// </summary>
        public UnityEngine.Color BackgroundColor
        {
            get { return ConnectorComponent.Background.Color; }
            set { ConnectorComponent.Background.Color = value; }
        }

        public UnityEngine.Vector2 Size
        {
            get { return ConnectorComponent.Background.Size; }
            set { ConnectorComponent.Background.Size = value; }
        }

        /// <summary>
        /// The four state colors (normal, hover, pressed, disabled) sit on the button component
        /// directly, apart from the background's own Color.
        /// </summary>
        public UnityEngine.Color NormalColor
        {
            get { return ConnectorComponent.NormalColor; }
            set { ConnectorComponent.NormalColor = value; }
        }

        public UnityEngine.Color HoverColor
        {
            get { return ConnectorComponent.HoverColor; }
            set { ConnectorComponent.HoverColor = value; }
        }

        public UnityEngine.Color PressedColor
        {
            get { return ConnectorComponent.PressedColor; }
            set { ConnectorComponent.PressedColor = value; }
        }

        public UnityEngine.Color DisabledColor
        {
            get { return ConnectorComponent.DisabledColor; }
            set { ConnectorComponent.DisabledColor = value; }
        }

        #region Logic Connector Code

        /// <summary>
        /// This is an iterator, so ConnectorComponent is only read when the sequence is enumerated;
        /// background comes before text.
        /// </summary>
        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                yield return ConnectorComponent.Background;
                yield return ConnectorComponent.Text;
            }
        }


        /// <summary>
        /// TextColor tints the text content component and does not depend on the four state colors
        /// above.
        /// </summary>
        public UnityEngine.Color TextColor
        {
            get { return ConnectorComponent.Text.Color; }
            set { ConnectorComponent.Text.Color = value; }
        }
        
        #endregion
    }
}
