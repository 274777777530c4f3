/*
 * Wraps a named Unity texture, offering it as a Texture2D and resizing it to integer dimensions.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public interface ITexture
    {
        string Name { get; }

        Texture Texture { get; }

        Texture2D AsTexture2D();

        void Resize(IntVector2D dimensions);
    }
}
