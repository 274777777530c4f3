namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
    using System.Xml.Linq;
    using Core.Compability.Interfaces.TextureCombinationConfig;
    using Core.Compability.Utilities;
    using InvalidStaticDataException = Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

    public class CombineLayer : ICombineLayer
    {
        #region Implementation of ICombineLayer
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        #endregion

        #region Implementation of IStaticData

        /// <summary>Loads all data in the root <see cref="T:System.Xml.Linq.XElement" /> and populates the static data class with it</summary>
        /// <param name="node">The root element holding the collected data</param>
        public void LoadFromXml(XElement node)
        {
            // The element name is checked before any property is assigned, so a rejected element
            // leaves the layer unchanged.
            if (node.Name != (XName) "CombineLayer") throw new InvalidStaticDataException("Node is not a CombineLayer");
            Id = node.GetIntAttribute("id");
            Name = node.GetAttributeValue("name");
            Order = node.GetIntAttribute("order");
        }

        /// <summary>Saves the static data class to an <see cref="T:System.Xml.Linq.XElement" /></summary>
        /// <returns>The element holding the data</returns>
        public XElement Save()
        {
            // Element and attribute names must match those read in LoadFromXml, so a saved layer
            // loads back with the same id, name and order.
            XElement elem = new XElement("CombineLayer");
            elem.SetAttributeValue("id", Id);
            elem.SetAttributeValue("name", Name);
            elem.SetAttributeValue("order", Order);
            return elem;
        }
        #endregion
    }
}
