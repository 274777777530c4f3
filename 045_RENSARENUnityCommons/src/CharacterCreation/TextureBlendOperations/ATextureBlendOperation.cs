/*
 * Base for blending one texture type of two combination elements on the GPU. The constructor
 * builds a material from a named shader, and subclasses bind inputs in SetUp. Mix blits into a new
 * render texture or passes a lone texture through.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.TextureBlendOperations;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation.TextureBlendOperations
{
	public abstract class ATextureBlendOperation : ITextureBlendOperation
	{
		private readonly Material mCombiningMaterial;
		private readonly TextureType mType;

		protected Material CombiningMaterial
		{
			get { return this.mCombiningMaterial; }
		}

		public ATextureBlendOperation( string shaderName, TextureType type )
		{
			// A missing shader throws ShaderNotFoundException and an unsupported one
			// PlatformNotSupportedException, so construction only succeeds with a usable material.
			var shader = Resources.Load( shaderName ) as Shader;
			if( shader == null )
			{
				throw new ShaderNotFoundException( shaderName );
			}

			if( !shader.isSupported )
			{
				throw new PlatformNotSupportedException();
			}

			this.mCombiningMaterial = new Material( shader );
			this.mType = type;
		}

		public void Mix( TextureCombinationElement lhs, TextureCombinationElement rhs, TextureCombiningSpecification target, TextureCombinationElement result )
		{
			// A blend is rendered only when both sides have this type; a single texture is copied
			// into the result by reference.
			if( lhs[mType] != null && rhs[mType] != null )
			{
				RenderTexture renderTexture = CreateRenderTexture( target.RenderingSize );
				SetUp( lhs, rhs );
				// The source is null because SetUp has already bound both inputs on the material.
				Graphics.Blit( null, renderTexture, CombiningMaterial );
				result[mType] = new TextureWrapper( renderTexture, mType, isRenderTexture: true );
			}
			else if( lhs[mType] != null )
			{
				result[mType] = lhs[mType];
			}
			else //I don't care if rhs is null in this case, the texture will remain null, nevertheless
			{
				result[mType] = rhs[mType];
			}
		}

		protected abstract void SetUp( TextureCombinationElement lhs, TextureCombinationElement rhs );

		protected void SetShaderTexture( TextureCombinationElement lhs, TextureType type, string textureName = "_MainTex" )
		{
			// Inverts the element's placement: with Scale 0.5 and Offset.y 0, scale is 2 and y
			// offset 1 - 2 = -1, so the texture fills v from 0.5 to 1, Offset.y counting from the
			// top.
			var scalar = new Vector2( 1f / lhs.Scale.x, 1f / lhs.Scale.y );
			var offset = new Vector2( -lhs.Offset.x * scalar.x, 1f - ( ( 1f - lhs.Offset.y ) * scalar.y ) );

			CombiningMaterial.SetTexture( textureName, lhs[type].Texture );
			CombiningMaterial.SetTextureOffset( textureName, offset );
			CombiningMaterial.SetTextureScale( textureName, scalar );
		}
		
		private RenderTexture CreateRenderTexture( IntVector2D size )
		{
			var texture = new RenderTexture( size.X, size.Y, 1, RenderTextureFormat.Default );
			texture.depth = 0;

			return texture;
		}
	}
}
