/*
 * Image button connector with text and background contents, sprite names for its normal, hover and
 * pressed backgrounds, and an overall size.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IImageButtonLogicConnectionComponent : ILocalizedConnectorComponent
    {
        IContentComponent<string> Text { get; }

        IColoredContentComponent<string> BackgroundComponent { get; }

        /// <summary>
        /// Background is a sprite name string, separate from BackgroundComponent, which is the
        /// content object itself.
        /// </summary>
        string Background { get; set; }

        string BackgroundHover { get; set; }

        string BackgroundPressed { get; set; }

        Vector2 Size { get; set; }
    }
}
