/*
 * Pop-up list connector. Entries live in a string-keyed container, and Selection and IsOpen are
 * read-only. The remaining members set sprites, colors, padding, animation and where the list
 * opens.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IPopUpListLogicConnectionComponent : ILogicConnectorComponent
    {
        IObjectContainerComponent<object> Elements { get; }

        /// <summary>
        /// Selection has no setter here, so this contract cannot change the chosen entry directly.
        /// </summary>
        string Selection { get; }

        IContentComponent<string> Text { get; }

        IColoredContentComponent<string> SlicedSprite { get; }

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
