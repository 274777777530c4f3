/*
 * Converts an item type to and from an "ItemType" XML element holding an id, a name, an optional
 * layer id and a list of region references. LoadFromXml empties the region list and then refills
 * it from the XML. Save writes the same shape back. The layer id -1 stands for "no layer":
 * LoadFromXml gives it when the attribute is missing, and Save leaves the attribute out for any
 * negative id. Outside code adds regions through AddRegion and reads them through
 * RegionEnumerator.
 */
namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Dalvevio.Core.Compatibility.Functional;
    using Core.Compability.Interfaces.TextureCombinationConfig;
    using Core.Compability.Utilities;
    using LayerReference = Core.Compatibility.TextureCombinationConfig.LayerReference;
    using RegionReference = Core.Compatibility.TextureCombinationConfig.RegionReference;
    using InvalidStaticDataException = Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

    public class TextureItemType : ITextureItemType
    {
        #region Implementation of ITextureItemType
        public TextureItemType()
        {
            // Created here so that AddRegion and LoadFromXml can use the list without null checks.
            this.Regions = new List<RegionReference>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        private List<RegionReference> Regions { get; set; }
        public LayerReference Layer { get; set; }

        public IEnumerable<RegionReference> RegionEnumerator { get { return this.Regions; } }

        public void AddRegion(RegionReference reference)
        {
            this.Regions.Add(reference);
        }

        /// <summary>Loads all data in the root <see cref="T:System.Xml.Linq.XElement" /> and populates the static data class with it</summary>
        /// <param name="type">The root element holding the collected data</param>
        public void LoadFromXml(XElement type)
        {
            if (type.Name != (XName)"ItemType") throw new InvalidStaticDataException("Node is not a TextureItemType");

            // Clearing first means a second load replaces the regions instead of adding to them.
            this.Regions.Clear();
            this.Id = type.GetIntAttribute("id");
            this.Name = type.GetAttributeValue("name");
            // A missing layerId becomes -1, which Save treats as having no layer.
            this.Layer = new LayerReference(type.GetIntAttributeOrDefault("layerId", -1));
            // Each UVRegion child, in document order, becomes a RegionReference by its id; other
            // child elements are ignored.
            type.Elements("UVRegion").Apply(r => Regions.Add(new RegionReference(r.GetIntAttribute("id"))));
        }

        /// <summary>Saves the static data class to an <see cref="T:System.Xml.Linq.XElement" /></summary>
        /// <returns>The element holding the data</returns>
        public XElement Save()
        {
            XElement itemType = new XElement("ItemType");
            itemType.SetAttributeValue("id", this.Id);
            itemType.SetAttributeValue("name", this.Name);

            // Layer must be set before Save is called.
            if (Layer.LayerId >= 0)
                itemType.SetAttributeValue("layerId", Layer.LayerId);

            // Regions are written in list order as UVRegion children, so LoadFromXml can read them
            // back.
            itemType.Add(this.Regions.Select(SaveRegionReference));
            return itemType;
        }
        #endregion

        #region Helper
        private XElement SaveRegionReference(RegionReference reference)
        {
            XElement elem = new XElement("UVRegion");
            elem.SetAttributeValue("id", reference.RegionId);
            return elem;
        }
        #endregion
    }
}
