namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// A combine template represents a single combine definition for textures. These definitions are also known as texture stacks.
    /// </summary>
    public interface ICombineTemplate : IEnumerable<ICombineLayer>
    {
        /// <summary>
        /// Gets the unique identifier for this combine definition
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the name of this combine definition
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the layer with the given identifier
        /// </summary>
        /// <param name="id">The identifier to use to find a Layer</param>
        ICombineLayer this[int id] { get; }

        /// <summary>
        /// Loads the recipe
        /// </summary>
        /// <param name="element">The XML Element(combineTemplates) to read from</param>
        void LoadFromXml(XElement element);

        /// <summary>
        /// Saves the recipe to a XML Element, and returns that element
        /// </summary>
        /// <returns>The XML Element that represents this template</returns>
        XElement Save();
    }
}
