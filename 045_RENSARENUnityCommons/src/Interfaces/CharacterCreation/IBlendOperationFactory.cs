/*
 * Creates a texture blend operation chosen by a type name string.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.TextureBlendOperations;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface IBlendOperationFactory
	{
		ITextureBlendOperation Create(string type);
	}
}
