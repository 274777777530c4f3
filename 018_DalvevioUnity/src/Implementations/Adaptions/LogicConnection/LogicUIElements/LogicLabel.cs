/*
 * Text label element that forwards text and color to its connection component and reports the text
 * content component to the base class. When the component throws while Color is read, a warning
 * with the element path is logged and the exception is rethrown.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Logging;
using System;
using System.Collections.Generic;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicLabel : ALocalizedLogicElement, ILogicLabel
    {
        public LogicLabel(ILogicElement parent, string path)
            : base(parent, path)
        {
        }

        private ILabelLogicConnectionComponent ConnectionComponent
        {
            get { return ConnectorComponent as ILabelLogicConnectionComponent; }
        }

        public string Text
        {
            get { return ConnectionComponent.Text.Value; }
            set { ConnectionComponent.Text.Value = value; }
        }

        public UnityEngine.Color Color
        {
            get
            {
                // The bare throw rethrows the same exception with its stack trace, so the warning
                // only adds the path of the failing label. A null component from the cast also
                // lands here.
                try
                {
                    return ConnectionComponent.Color;
                }
                catch (Exception)
                {
                    Logger.Warning("LogicLabel.Color(): Path={0}", Path);
                    throw;
                }
            }
            set { ConnectionComponent.Color = value; }
        }

        #region Logic Connector Code

        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            // Yields only the text content component.
            get { yield return ConnectionComponent.Text; }
        }

        #endregion

    }
}
