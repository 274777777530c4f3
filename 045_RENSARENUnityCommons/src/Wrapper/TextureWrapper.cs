/*
 * Wraps a Unity texture and tracks whether it is currently a render texture. AsTexture2D converts
 * a render texture once into a Texture2D and keeps that result. Resize blits into a new render
 * texture of the requested size, so the next AsTexture2D call after a resize converts again.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
	public class TextureWrapper : ITexture
	{
		private readonly TextureType mType;
		private bool mIsRenderTexture;

		public TextureWrapper(Texture texture, TextureType type, bool isRenderTexture = true)
		{
			mType = type;
			mIsRenderTexture = isRenderTexture;
			Texture = texture;
		}

		public string Name
		{
			get { return Texture.name; }
			set { Texture.name = value; }
		}

		public Texture Texture { get; private set; }

		public Texture2D AsTexture2D()
		{
			if (mIsRenderTexture)
			{
				// While the flag is set, the texture is cast to RenderTexture; the flag defaults
				// to true.
				var renderTexture = (RenderTexture) Texture;
				var texture2d = new Texture2D(renderTexture.width, renderTexture.height, Format, true);
				// ReadPixels reads from the active render texture, so that texture is made active
				// before the read and cleared afterwards.
				RenderTexture.active = renderTexture;
				texture2d.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
				texture2d.Apply();
				RenderTexture.active = null;
				// Releases the render texture once its pixels have been copied into the Texture2D.
				renderTexture.Release();
				Texture = texture2d;
				mIsRenderTexture = false;
			}
			return (Texture2D) Texture;
		}

		public void Resize(IntVector2D dimensions)
		{
			// Nothing happens when the size already matches.
			if (dimensions.X != Texture.width || dimensions.Y != Texture.height)
			{
				var newTexture = new RenderTexture(dimensions.X, dimensions.Y, 0, RenderTextureFormat.Default);
				Graphics.Blit(Texture, newTexture);
				// Only a render texture is released here; a Texture2D source is simply replaced.
				if (mIsRenderTexture)
				{
					((RenderTexture) Texture).Release();
				}
				Texture = newTexture;
				mIsRenderTexture = true;
			}
		}

		private TextureFormat Format
		{
			// Diffuse textures use RGB24 without alpha, and every other type uses ARGB32.
			get { return mType == TextureType.Diffuse ? TextureFormat.RGB24 : TextureFormat.ARGB32; }
		}
	}
}
