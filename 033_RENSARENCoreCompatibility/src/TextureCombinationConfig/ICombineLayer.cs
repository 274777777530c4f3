namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Xml.Linq;

    public interface ICombineLayer
    {
        /// <summary>
        /// Gets the unique identifier for this node
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the name of this node
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the priority of this node, higher priorities are above this node in the stack
        /// </summary>
        int Order { get; }
        
        /// <summary>
        /// Loads the layer
        /// </summary>
        /// <param name="node">The node to read from</param>
        void LoadFromXml(XElement node);

        /// <summary>
        /// Saves the layer to a XML Element, and returns that element
        /// </summary>
        /// <returns>The XML Element that represents this Layer</returns>
        XElement Save();
    }
}
