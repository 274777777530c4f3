/*
 * Blends normal maps with the DecalBlendNormals shader: left as _MainTex, right as _DecalTex, each
 * placed by its scale and offset.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.UnityCommons.CharacterCreation.TextureBlendOperations
{
	public class NormalBlendOperation : ATextureBlendOperation
	{
		public NormalBlendOperation() : base( "Shaders/DecalBlendNormals", TextureType.Normal )
		{

		}

		protected override void SetUp( TextureCombinationElement lhs, TextureCombinationElement rhs )
		{
			SetShaderTexture( lhs, TextureType.Normal );
			SetShaderTexture( rhs, TextureType.Normal, "_DecalTex" );
			// _BlendTex takes the right element's own Texture, with no offset or scale set.
			CombiningMaterial.SetTexture( "_BlendTex", rhs.Texture.Texture );
		}
	}
}
