/*
 * Holds the settings for combining textures: an output size, a rendering size, a UV template and a
 * blend type that is fixed at construction while the other values stay writable.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
    public class TextureCombiningSpecification
    {
        public TextureCombiningSpecification(BlendType blendType)
        {
            BlendType = blendType;
        }

        public int Size { get; set; }
        public IntVector2D RenderingSize { get; set; }
        public IUVTemplate UVTemplate { get; set; }
        public BlendType BlendType { get; private set; }
    }
}
