/*
 * Models a combine template: an id, a name and an ordered list of layers, read from and written to
 * a CombineTemplate XML element. LoadFromXml creates one T per child CombineLayer element, lets it
 * parse itself, and appends it, so the list follows document order. Save writes the layers back in
 * that same order. AddLayer appends by hand, and the indexer and enumerator read the same list.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using RENSAREN.Core.Compatibility.Utilities;
    using Dalvevio.Core.Compatibility.Functional;

    public class CombineTemplate<T> : ICombineTemplate, IEnumerable<ICombineLayer> where T : ICombineLayer, new()
    {
        public CombineTemplate()
        {
            this.Layers = new List<ICombineLayer>();
        }

        private List<ICombineLayer> Layers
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

        /// <summary>
        /// Looks up by layer Id, not by list position, and returns the first match, or null when no
        /// layer has that id.
        /// </summary>
        public ICombineLayer this[int id]
        {
            get
            {
                return this.Layers.Find(l => l.Id == id);
            }
        }

        public void LoadFromXml(XElement element)
        {
            if (element.Name != XName.Get("CombineTemplate"))
            {
                throw new InvalidStaticDataException("Not a valid UV Template");
            }
            // Cleared first so that loading an already filled template replaces its layers instead
            // of appending to them.
            this.Layers.Clear();

            this.Id = element.GetIntAttribute("id");

            this.Name = element.GetAttributeValue("name");

            element.Elements("CombineLayer").Apply(r => AddLayer(r, new T()));
        }

        public XElement Save()
        {
			var template = new XElement((XName)"CombineTemplate");
			template.SetAttributeValue((XName)"name", Name);
			template.SetAttributeValue((XName)"id", Id);
			
			Layers.Apply(r => template.Add(r.Save()));
			
            return template;
        }

		public IEnumerator<ICombineLayer> GetEnumerator()
		{
		    return this.Layers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
		    return GetEnumerator();
		}

        private void AddLayer(XElement element, ICombineLayer layer)
        {
            layer.LoadFromXml(element);
            this.AddLayer(layer);
        }

        public void AddLayer(ICombineLayer layer)
        {
            Layers.Add(layer);
        }
    }
}
