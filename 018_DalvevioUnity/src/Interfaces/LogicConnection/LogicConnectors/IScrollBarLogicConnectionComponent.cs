/*
 * Scroll bar connector with value, bar size and alpha, background and foreground contents, and the
 * underlying UIScrollBar. It raises events for value changes and for the end of a drag.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IScrollBarLogicConnectionComponent : ILogicConnectorComponent
    {
        /// <summary>
        /// Handlers receive the changed value as a float.
        /// </summary>
        event Action<float> OnScrollBarChange;

        event Action OnDragFinished;

        IColoredContentComponent<string> Background { get; }

        IColoredContentComponent<string> Foreground { get; }

        float Value { get; set; }

        float BarSize { get; set; }

        float Alpha { get; set; }

        UIScrollBar NGUIElement { get; }

        void MoveScrollbarDelayed(float value);
    }
}
