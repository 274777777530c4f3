/*
 * Wraps a Unity texture, exposing its name, the underlying texture, a Texture2D form, and resizing
 * to given dimensions.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Wrapper
{
    public interface ITexture
    {
        string Name { get; }
        Texture Texture { get; }
        Texture2D AsTexture2D();
        void Resize(IntVector2D dimensions);
    }
}
