using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Static helper class for providing extension methods for <seealso cref="ILogicSpriteBase"/> variables and <seealso cref="ILogicSprite"/> variables.
    /// </summary>
    public static class Sprite
    {
        /// <summary>
        /// Provides an extension that converts ILogicSpriteBase value to Action which sets texture based on passed name.
        /// </summary>
        /// <param name="sprite"><seealso cref="ILogicSpriteBase"/> to set texture.</param>
        /// <returns>Action that sets texture with the given name for the passed <seealso cref="ILogicSpriteBase"/>.</returns>
        public static Action<string> Texture(this ILogicSpriteBase sprite)
        {
            // The string is a sprite name, not a resource path, unlike Image.Texture.
            return v => sprite.SpriteName = v;
        }

        /// <summary>
        /// Provides an Action that accepts a boolean value to first set texture, then make the image button pixel perfect.
        /// </summary>
        /// <param name="sprite"><seealso cref="ILogicSprite"/> to set texture and make pixel perfect.</param>
        /// <param name="trueTexture">Sprite name that should be used when true is passed to Action.</param>
        /// <param name="falseTexture">Sprite name that should be used when false is passed to Action.</param>
        /// <returns>Action that sets the sprite matching the passed boolean value.</returns>
        public static Action<bool> AlternateTexture(this ILogicSprite sprite, string trueTexture, string falseTexture)
        {
            return v =>
            {
                // The sprite name must be set first, because MakePixelPerfect sizes the element to
                // the current sprite.
                sprite.SpriteName = v ? trueTexture : falseTexture;
                // Resizes the element so differently sized true and false sprites display at
                // native size.
                sprite.MakePixelPerfect();
            };
        }

        /// <summary>
        /// Provides an extension that returns Action for changing the fill amount of the sprite.
        /// </summary>
        /// <param name="sprite"><seealso cref="ILogicSpriteBase"/> whose fill amount should be set.</param>
        /// <returns>Action for changing the fill amount of the sprite.</returns>
        public static Action<float> FillAmount(this ILogicSpriteBase sprite)
        {
            // The fill amount is assigned unchanged, with no clamping.
            return v => sprite.FillAmount = v;
        }
    }
}
