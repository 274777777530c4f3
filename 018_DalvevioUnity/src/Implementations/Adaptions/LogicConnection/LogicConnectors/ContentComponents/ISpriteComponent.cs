/*
 * Describes a colored sprite content with a string value, plus a fill amount and the direction in
 * which the fill applies.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents
{
    public interface ISpriteComponent : IColoredContentComponent<string>
    {
        float FillAmount { get; set; }

        FillDirection FillDirection { get; set; }
    }
}
