/*
 * Wraps a texture held either as a RenderTexture or as a Texture2D, as flagged by
 * mIsRenderTexture. Resize scales the texture into a new RenderTexture of the given size.
 * AsTexture2D reads a render texture back into a Texture2D once and then keeps returning that
 * Texture2D, and the texture type picks the readback format.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public class TextureWrapper : ITexture, Interfaces.Wrapper.ITexture
    {
        private readonly TextureType mType;
        private bool mIsRenderTexture;

        /// <summary>
        /// isRenderTexture defaults to true, so wrapping a Texture2D requires passing false;
        /// otherwise the RenderTexture cast in AsTexture2D throws.
        /// </summary>
        public TextureWrapper(Texture texture, TextureType type, bool isRenderTexture = true)
        {
            mType = type;
            mIsRenderTexture = isRenderTexture;
            Texture = texture;
        }

        /// <summary>
        /// For callers holding the interface's texture type, whose members have the same values.
        /// </summary>
        public TextureWrapper(Texture texture, Interfaces.Utilities.TextureType type, bool isRenderTexture = true)
            : this(texture, (TextureType)type, isRenderTexture)
        {
        }

        private TextureFormat Format
        {
            get
            {
                // Diffuse textures are read back as RGB24, without alpha; every other type keeps
                // alpha as ARGB32.
                return mType == TextureType.Diffuse ? TextureFormat.RGB24 : TextureFormat.ARGB32;
            }
        }

        public string Name
        {
            get
            {
                return Texture.name;
            }
            set
            {
                Texture.name = value;
            }
        }

        public Texture Texture
        {
            get;
            private set;
        }

        public Texture2D AsTexture2D()
        {
            if (mIsRenderTexture)
            {
                var renderTexture = (RenderTexture)Texture;
                // Creates the target with mipmaps. Apply uploads the read pixels and the active
                // render texture is reset to null. The source is then released and replaced.
                var texture2D = new Texture2D(renderTexture.width, renderTexture.height, Format, true);

                RenderTexture.active = renderTexture;
                texture2D.ReadPixels(new Rect(0,0,renderTexture.width,renderTexture.height), 0, 0);
                texture2D.Apply();
                RenderTexture.active = null;
                renderTexture.Release();
                Texture = texture2D;
                mIsRenderTexture = false;
            }
            return (Texture2D)Texture;
        }

        public void Resize(IntVector2D dimensions)
        {
            // Example: a 512 by 512 texture resized to 256 by 256 becomes a 256 by 256
            // RenderTexture, and a later AsTexture2D returns it as a Texture2D. Equal sizes do
            // nothing.
            var needResize = dimensions.X != Texture.width || dimensions.Y != Texture.height;
            if (needResize)
            {
                var smallerTexture = new RenderTexture(dimensions.X, dimensions.Y, 0, RenderTextureFormat.Default)
                {
                    name = "TextureWrapperResizeRenderTexutre"
                };
                // Blit scales the current texture into the new render texture, which then becomes
                // the wrapped texture; a render texture it replaces is released.
                Graphics.Blit(Texture, smallerTexture);
                if (mIsRenderTexture)
                {
                    ((RenderTexture)Texture).Release();
                }
                Texture = smallerTexture;
                mIsRenderTexture = true;
            }
        }
    }
}
