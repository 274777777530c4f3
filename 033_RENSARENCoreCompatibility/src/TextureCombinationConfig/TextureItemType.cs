/*
 * Describes a texture item type by id, name, an optional layer reference and a list of UV region
 * references, read from and written to an ItemType XML element. The references hold only ids. They
 * are resolved later against a UV template through LayerReference and RegionReference. LoadFromXml
 * and Save mirror each other, with one UVRegion child element per region reference, in list order.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	using System.Collections.Generic;
    using System.Xml.Linq;
    using RENSAREN.Core.Compatibility.Utilities;
    using Dalvevio.Core.Compatibility.Functional;

    public class TextureItemType : ITextureItemType
    {
        public TextureItemType()
        {
            this.Regions = new List<RegionReference>();
        }

        private List<RegionReference> Regions 
        { 
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public LayerReference Layer
        {
            get;
            set;
        }

        public IEnumerable<RegionReference> RegionEnumerator
        {
            get
            {
                return this.Regions;
            }
        }

        public void LoadFromXml(XElement type)
        {
            if (type.Name != XName.Get("ItemType"))
            {
                throw new InvalidStaticDataException("Node is not a TextureItemType");
            }
            // Cleared so that reloading replaces the region references instead of adding to them.
            this.Regions.Clear();

            this.Id = type.GetIntAttribute("id");

            this.Name = type.GetAttributeValue("name");
    
            // A missing layerId attribute becomes -1, which marks the type as having no layer.
            this.Layer = new LayerReference(type.GetIntAttributeOrDefault("layerId", -1));

            type.Elements("UVRegion").Apply(r => this.Regions.Add(new RegionReference(r.GetIntAttribute("id"))));
        }			

        public XElement Save()
        {
            var xElement = new XElement((XName)"ItemType");
            xElement.SetAttributeValue((XName)"id", Id);
            xElement.SetAttributeValue((XName)"name", Name);
			// Negative ids, including the -1 default, are left out, so a type loaded without
			// layerId also saves without it.
			if (Layer.LayerId >= 0)
			{
				xElement.SetAttributeValue((XName)"layerId", Layer.LayerId);
			}
            xElement.Add(this.Regions.Select(SaveRegionReference));
            return xElement;
        }

        public void AddRegion(RegionReference reference)
        {
            this.Regions.Add(reference);
        }

        private XElement SaveRegionReference(RegionReference reference)
        {
            var xElement = new XElement((XName)"UVRegion");
            xElement.SetAttributeValue((XName)"id", reference.RegionId);
            return xElement;
        }
    }
}
