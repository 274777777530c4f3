/*
 * Declares one blend step that mixes two texture elements under a combining specification.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;


namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation.TextureBlendOperations
{
    public interface ITextureBlendOperation
    {
        /// <summary>
        /// Writes into the caller-supplied result element rather than returning a new one.
        /// </summary>
        void Mix(
            TextureCombinationElement lhs,
            TextureCombinationElement rhs,
            TextureCombiningSpecification target,
            TextureCombinationElement result
        );
    }
}
