/*
 * Checkbox connector exposing its text, checkmark and background contents and a boolean checked
 * value. Localization comes from ILocalizedConnectorComponent.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IBaseCheckBoxLogicConnectionComponent : ILocalizedConnectorComponent
    {
        IContentComponent<string> Text { get; }

        IColoredContentComponent<string> Checkmark { get; }

        IColoredContentComponent<string> Background { get; }

        bool Value { get; set; }
    }
}
