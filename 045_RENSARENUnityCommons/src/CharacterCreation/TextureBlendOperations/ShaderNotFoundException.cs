using System;

namespace RENSAREN.UnityCommons.CharacterCreation.TextureBlendOperations
{
	/// <summary>
	/// Thrown when a blend operation's shader cannot be loaded from the resources; the message
	/// names the shader that was asked for.
	/// </summary>
	public class ShaderNotFoundException : Exception
	{
		public ShaderNotFoundException( string shaderName )
			: base( string.Format( "Shader '{0}' was not found in the resources.", shaderName ) )
		{
			ShaderName = shaderName;
		}

		public string ShaderName { get; private set; }
	}
}
