/*
 * Concrete checkbox connector, listed in Unity's component menu under NGUI/ToLogic. It inherits
 * all toggle wiring and only reports the template name CheckBox.
 */
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [AddComponentMenu( "NGUI/ToLogic/CheckBox Connector" )]
    public class CheckBoxConnectionComponent : AnCheckBoxConnectionComponent, Interfaces.LogicConnection.LogicConnectors.ICheckBoxLogicConnectionComponent
    {
        public override string TemplateName
        {
            get
            {
                return "CheckBox";
            }
        }
    }
}
