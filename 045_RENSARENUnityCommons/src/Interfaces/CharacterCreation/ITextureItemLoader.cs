/*
 * Turns one texture item into texture combination elements for a given UV template and blend type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
    public interface ITextureItemLoader
    {
        /// <summary>
        /// Returns a sequence rather than a single element, and BlendType is a flags value that can
        /// combine Diffuse and Normal.
        /// </summary>
        IEnumerable<TextureCombinationElement> LoadTexture(TextureItem textureItem, IUVTemplate template,
            BlendType type);
    }
}
