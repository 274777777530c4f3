/*
 * Button connector with a text content and a colored background. It has one color for each
 * interaction state: normal, hover, pressed and disabled, with localization from its base.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IButtonLogicConnectionComponent : ILocalizedConnectorComponent
    {
        IContentComponent<string> Text { get; }

        IColoredContentComponent<string> Background { get; }

        Color NormalColor { get; set; }

        Color HoverColor { get; set; }

        Color PressedColor { get; set; }

        Color DisabledColor { get; set; }
    }
}
