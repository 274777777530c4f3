/*
 * Radio-button connector, listed in Unity's component menu under NGUI/ToLogic. It reuses the
 * checkbox toggle wiring unchanged and only reports the template name RadioButton.
 */
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [AddComponentMenu( "NGUI/ToLogic/RadioButton Connector" )]
    public class RadioButtonConnectionComponent : AnCheckBoxConnectionComponent, Interfaces.LogicConnection.LogicConnectors.IRadioButtonLogicConnectionComponent
    {
        public override string TemplateName
        {
            get
            {
                return "RadioButton";
            }
        }
    }
}
