/*
 * Checkbox element whose behavior comes from ALogicCheckbox. It only adds a private view of the
 * base connector cast to the checkbox component type, and that cast yields null for any other
 * component type.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicCheckbox : ALogicCheckbox, ILogicCheckbox
    {
        public LogicCheckbox(ILogicElement parent, string path) : base(parent, path)
        {
        }

        private ICheckBoxLogicConnectionComponent ConnectorComponent
        {
            get { return base.ConnectorComponent as ICheckBoxLogicConnectionComponent; }
        }
    }
}
