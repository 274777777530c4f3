/*
 * Sprite connector exposing one ISpriteComponent, which adds fill amount and direction to a
 * colored string content.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ISpriteLogicConnectionComponent : ILogicConnectorComponent
    {
        ISpriteComponent Sprite { get; }
    }
}
