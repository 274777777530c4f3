/*
 * Pop-up menu connector declaring the same thirteen members as the pop-up list connector in
 * another order. It does not inherit from that interface, so code typed to one cannot take the
 * other.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IPopUpMenuLogicConnectionComponent : ILogicConnectorComponent
    {
        IContentComponent<string> Text { get; }

        IColoredContentComponent<string> SlicedSprite { get; }

        IObjectContainerComponent<object> Elements { get; }

        string Selection { get; }

        string Background { get; set; }

        string Highlight { get; set; }

        Vector2 Padding { get; set; }

        bool IsAnimated { get; set; }

        Color TextColor { get; set; }

        Color BackgroundColor { get; set; }

        Color HighlightColor { get; set; }

        bool IsOpen { get; }

        Position Position { get; set; }
    }
}
