/*
 * Models a UV template: an id, a name, its UV regions and the combine template whose layers go
 * with it, read from and written to a UVTemplate XML element. LoadFromXml needs a combine template
 * repository that is already filled, because the layerTemplate attribute is resolved by numeric Id
 * during loading. Regions come from child UVRegion elements, each a new T that parses itself, and
 * keep document order. Save writes them back in that order.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    using RENSAREN.Core.Compatibility.Utilities;

    using Dalvevio.Core.Compatibility.Functional;

    public class UVTemplate<T> : IUVTemplate, IEnumerable<IUVRegion> where T : IUVRegion, new()
    {
        public UVTemplate()
        {
            this.Regions = new List<IUVRegion>();
        }

        private List<IUVRegion> Regions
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

        public ICombineTemplate CombineLayers
        {
            get;
            set;
        }

        public IUVRegion this[int id]
        {
            get
            {
                // Matches by region Id and returns null when no region has it; RegionReference
                // resolves through this indexer.
                return this.Regions.Find(r => r.Id == id);
            }
        }

        public void LoadFromXml(XElement element, ICombineTemplateRepository combineTemplates)
        {
            if (element.Name != XName.Get("UVTemplate"))
            {
                throw new InvalidStaticDataException("Not a valid UV Template");
            }

            // Cleared so that a reload replaces the regions rather than appending to them.
            this.Regions.Clear();

            this.Id = element.GetIntAttribute("id");

            this.Name = element.GetAttributeValue("name");

            element.Elements("UVRegion").Apply(r => AddRegion(r, new T()));

            var combineTemplate = element.GetIntAttribute("layerTemplate");

            // A layerTemplate id with no matching combine template stops the load here, after the
            // regions above have already been replaced.
            if (combineTemplates[combineTemplate] == null)
            {
                throw new InvalidStaticDataException(string.Format("No such combine template with id {0} referenced from uv template {1}", combineTemplate, this.Name));
            }

            this.CombineLayers = combineTemplates[combineTemplate];

            if (this.CombineLayers == null)
            {
                throw new InvalidStaticDataException("No valid Layer Template specified");
            }
        }

        public XElement Save()
        {
            var xElement = new XElement((XName)"UVTemplate");
            xElement.SetAttributeValue((XName)"id", this.Id);
            xElement.SetAttributeValue((XName)"name", this.Name);
            // Reads the combine template's Id, so CombineLayers must be set, by LoadFromXml or the
            // setter, before saving.
            xElement.SetAttributeValue((XName)"layerTemplate", this.CombineLayers.Id);
            
            this.Regions.Apply(r => xElement.Add(r.Save()));

            return xElement;
        }

        private void AddRegion(XElement element, IUVRegion region)
        {
            region.LoadFromXml(element);
            this.AddRegion(region);
        }

        public void AddRegion(IUVRegion region)
        {
            Regions.Add(region);
        }

		public IEnumerator<IUVRegion> GetEnumerator()
		{
		    return this.Regions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
		    return GetEnumerator();
		}
    }
}
