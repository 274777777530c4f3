/*
 * Blends diffuse textures with the DecalBlend shader, binding the left element as the base
 * _MainTex and the right one as _DecalOnTop, each with its own placement.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.UnityCommons.CharacterCreation.TextureBlendOperations
{
	public class DiffuseBlendOperation : ATextureBlendOperation
	{
		public DiffuseBlendOperation() : base( "Shaders/DecalBlend", TextureType.Diffuse )
		{

		}

		protected override void SetUp( TextureCombinationElement lhs, TextureCombinationElement rhs )
		{
			SetShaderTexture( lhs, TextureType.Diffuse );
			SetShaderTexture( rhs, TextureType.Diffuse, "_DecalOnTop" );
		}
	}
}
