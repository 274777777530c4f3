namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;

    /// <summary>
    /// Lookup by the text of an id or by a type name.
    /// </summary>
    public interface ITextureItemTypeRepository : IEnumerable<ITextureItemType>
    {
        /// <summary>
        /// Gets the template with the given id or equal type name. The recomended identifier is the id, because the name could be misspelled or not found.
        /// </summary>
        /// <param name="identifier">Either an id or an type to a template</param>
        ITextureItemType this[string identifier] { get; }

        /// <summary>
        /// Gets the template with the given id.
        /// </summary>
        ITextureItemType this[int id] { get; }
    }
}
