/*
 * Tiled sprite connector exposing one colored content whose value is a string.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ITiledSpriteLogicConnectionComponent : ILogicConnectorComponent
    {
        IColoredContentComponent<string> Sprite { get; }
    }
}
