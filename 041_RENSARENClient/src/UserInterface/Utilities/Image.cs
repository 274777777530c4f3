using System;
using Dalvevio.Core.Unity;
using Dalvevio.Unity.ResourceLoading;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Logger = RENSAREN.Core.Compability.Logging.Logger;


namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Static helper class for providing extension methods for <seealso cref="ILogicSimpleTexture"/> variables.
    /// </summary>
    public static class Image
    {
        /// <summary>
        /// Full saturation shows the texture in color; SaturationToBool maps true here.
        /// </summary>
        public const float SATURATION_MAX = 1f;
        /// <summary>
        /// Floor used for the grayscale state; SaturationToBool maps false here.
        /// </summary>
        public const float SATURATION_MIN = 0.01f;

        /// <summary>
        /// Provides an Action that loads an image texture with the passed path for <paramref name="self"/>.
        /// </summary>
        /// <param name="self"><seealso cref="ILogicElement"/> whose sprite texture should be assigned.</param>
        /// <returns>Action that loads an image texture with the passed path for <paramref name="self"/>.</returns>
        public static Action<string> Texture(this ILogicSimpleTexture self)
        {
            // The path is resolved on every call, so the same action can be reused to swap
            // textures.
            return path =>
            {
                self.Texture = UnityResources.Instance.Load<UnityEngine.Texture>(path);
                //That's a hack.
                self.AddDepth(1);
                // This must follow the raise above; dropping either call leaves the depth shifted
                // by one.
                self.AddDepth(-1);
            };
        }

        /// <summary>
        /// Binding that converts a Rectangle to the Unity representation before assigning the
        /// texture view.
        /// </summary>
        public static Action<Rectangle> TextureView(this ILogicSimpleTexture self)
        {
            return r => self.TextureView = Helper.ToUnity( r );
        }

        /// <summary>
        /// Provides an Action that accepts a boolean value to load one of two textures.
        /// </summary>
        /// <param name="sprite"><seealso cref="ILogicSimpleTexture"/> to load texture for.</param>
        /// <param name="trueTexture">Path to texture that should be used when true is passed to Action.</param>
        /// <param name="falseTexture">Path to texture that should be used when false is passed to Action.</param>
        /// <returns>Action that loads the texture matching the passed boolean value.</returns>
        public static Action<bool> AlternateTexture(this ILogicSimpleTexture sprite, string trueTexture, string falseTexture)
        {
            // Both paths are fixed when the action is created; only the bool chooses between them
            // at call time.
            return v => Texture(sprite)(v ? trueTexture : falseTexture);
        }

        /// <summary>
        /// Provides an Action that sets the used texture for image.
        /// </summary>
        /// <param name="sprite"><seealso cref="ILogicSimpleTexture"/> to set texture.</param>
        /// <param name="name">Name of texture.</param>
        /// <returns>Action that loads texture with the given name for the passed <seealso cref="ILogicSimpleTexture"/>.</returns>
        public static Action<T> Texture<T>(this ILogicSimpleTexture sprite, string name)
        {
            // The incoming value is ignored; any change of T reloads the same named texture.
            return v => Texture(sprite)(name);
        }

        //Image saturation extensions
        /// <summary>
        /// Provides an Action that changes a <seealso cref="ILogicSimpleTexture"/> to black and white (desaturated) or colored (saturated).
        /// </summary>
        /// <param name="self"><seealso cref="ILogicSimpleTexture"/> object.</param>
        /// <returns><seealso cref="Action"/> showing if <seealso cref="ILogicSimpleTexture"/> object is saturated or not.</returns>
        public static Action<bool> SaturationToBool(this ILogicSimpleTexture self)
        {
            return isOwned => self.Saturation = isOwned ? SATURATION_MAX : SATURATION_MIN;
        }

        /// <summary>
        /// Passes the value through unclamped; callers keep it within
        /// SATURATION_MIN..SATURATION_MAX.
        /// </summary>
        public static Action<float> Saturation(this ILogicSimpleTexture self)
        {
            return value => self.Saturation = value;
        }

        //Colored image saturation extenstions
        /// <summary>
        /// Provides an Action that changes a <seealso cref="ILogicSimpleTexture"/> tinting to sepia/no sepia.
        /// </summary>
        /// <param name="self"><seealso cref="ILogicSimpleTexture"/> whose tinting should be set from a bool.</param>
        /// <returns><seealso cref="Action"/> with <seealso cref="bool"/> input value.</returns>
        public static Action<bool> SepiaTintingToBool(this ILogicSimpleTexture self)
        {
            // Byte channel values are scaled to Unity's 0..1 range, e.g. 130 becomes about 0.51
            // and alpha 205 about 0.80.
            var sepiaColor = new UnityEngine.Color(ColorConverter(130), ColorConverter(100), ColorConverter(75), ColorConverter(205));
            // A fully transparent tint removes the sepia effect.
            var noSepiaColor = new UnityEngine.Color(0f, 0f, 0f, 0f);

            return isOwned => self.Tinting = (isOwned) ? sepiaColor : noSepiaColor;
        }

        /// <summary>
        /// Keeps the RGB of the given color and takes the alpha from the bound value.
        /// </summary>
        public static Action<float> Tinting(this ILogicSimpleTexture self, UnityEngine.Color color)
        {
            return value => self.Tinting = color.Alpha(value);
        }

        /// <summary>
        /// Provides an Action that changes a <seealso cref="ILogicSimpleTexture"/> tinting to desatured/no desatured.
        /// </summary>
        /// <param name="self"><seealso cref="ILogicSimpleTexture"/> whose tinting should be set from a bool.</param>
        /// <returns><seealso cref="Action"/> with <seealso cref="bool"/> input value.</returns>
        public static Action<bool> DesatTintingToBool(this ILogicSimpleTexture self)
        {
            // Gray tint with 80 per channel, about 0.31, and alpha 150, about 0.59.
            var desatTint = new UnityEngine.Color(ColorConverter(80), ColorConverter(80), ColorConverter(80), ColorConverter(150));
            var noDesatTint = new UnityEngine.Color(0f, 0f, 0f, 0f);

            return isOwned => self.Tinting = (isOwned) ? desatTint : noDesatTint;
        }

        /// <summary>
        /// Maps a 0..255 channel value to Unity's 0..1 float range.
        /// </summary>
        private static float ColorConverter(float color)
        {
            return color / 255f;
        }
    }
}
