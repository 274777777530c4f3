/*
 * Slider connector with a float value, an integer step count, and background, foreground and thumb
 * colored contents.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ISliderLogicConnectionComponent : ILogicConnectorComponent
    {
        float Value { get; set; }

        int NumberOfSteps { get; set; }

        IColoredContentComponent<string> Background { get; }

        IColoredContentComponent<string> Foreground { get; }

        IColoredContentComponent<string> Thumb { get; }
    }
}
