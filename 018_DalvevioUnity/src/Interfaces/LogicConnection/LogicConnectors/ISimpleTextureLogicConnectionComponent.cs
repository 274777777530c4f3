/*
 * Texture connector that is both a logic connector and a base content. It carries a texture, a
 * view rectangle, color, tinting, saturation and a transparency flag.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ISimpleTextureLogicConnectionComponent : ILogicConnectorComponent, IBaseContentComponent
    {
        bool Transparency { get; set; }

        Texture Texture { get; set; }

        Color Color { get; set; }

        Rect TextureView { get; set; }

        float Saturation { get; set; }

        Color Tinting { get; set; }
    }
}
