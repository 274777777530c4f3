namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    /// <summary>
    /// The texture of a visual item: its name, its type (which layer and regions it fills) and,
    /// optionally, the UV template that overrides the one the loader is given.
    /// </summary>
    public class TextureItem
    {
        public string Name { get; set; }

        public ITextureItemType Type { get; set; }

        public IUVTemplate Template { get; set; }
    }
}
