/*
 * Label connector exposing its text content and a color, with localization from its base
 * interface.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ILabelLogicConnectionComponent : ILocalizedConnectorComponent
    {
        IContentComponent<string> Text { get; }

        Color Color { get; set; }
    }
}
