/*
 * Holds one UV template: an id, a name, a list of UV regions and a link to a combine template.
 * LoadFromXml fills it from a UVTemplate element, building each region as a new T that reads its
 * own child element, then resolves the layerTemplate id through the given combine template
 * repository. Save writes the same attributes and region elements back, so a loaded template can
 * be saved again. The template can be enumerated and indexed by region id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Utilities;
using System;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;


namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
    public class UVTemplate<T> : IUVTemplate where T : IUVRegion, new()
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Keeps regions in load order; Save and enumeration follow that order.
        /// </summary>
        private List<IUVRegion> Regions { get; set; }

        public ICombineTemplate CombineLayers { get; set; }

        /// <summary>
        /// Does a linear search and returns the first region whose Id matches, or null if none
        /// does, because List.Find returns the default value.
        /// </summary>
        public IUVRegion this[int id]
        {
            get { return Regions.Find(r => r.Id == id); }
        }

        public UVTemplate()
        {
            Regions = new List<IUVRegion>();
        }

        public void LoadFromXml(XElement element, ICombineTemplateRepository combineTemplates)
        {
            // Checks only the element name; attributes and children are read without further
            // checks.
            if (element.Name != XName.Get("UVTemplate"))
                throw new InvalidStaticDataException("Not a valid UV Template");

            // Clearing first means a second load replaces the regions instead of appending to
            // them.
            Regions.Clear();

            Id = element.GetIntAttribute("id");
            Name = element.GetAttributeValue("name");

            // Each UVRegion child gets its own new T, so T needs a parameterless constructor, as
            // the where clause requires.
            element.Elements("UVRegion").Apply(r => AddRegion(r, new T()));

            var layerTemplateId = element.GetIntAttribute("layerTemplate");
            // An unknown layerTemplate id stops the load with an error that names both the id and
            // this template; the regions read above stay in the list.
            if (combineTemplates[layerTemplateId] == null)
            {
                throw new InvalidStaticDataException(String.Format("No such combine template with id {0} referenced from uv template {1}", layerTemplateId, Name));
            }
            CombineLayers = combineTemplates[layerTemplateId];

            if (CombineLayers == null)
                throw new InvalidStaticDataException("No valid Layer Template specified");
        }

        /// <summary>
        /// Lets the region parse its own element before adding it, so a region that throws while
        /// loading is never added.
        /// </summary>
        void AddRegion(XElement element, IUVRegion region)
        {
            region.LoadFromXml(element);
            AddRegion(region);
        }

        public void AddRegion(IUVRegion region)
        {
            Regions.Add(region);
        }

        /// <summary>
        /// CombineLayers must be set, by LoadFromXml or by hand, before saving, or reading
        /// CombineLayers.Id throws.
        /// </summary>
        public XElement Save()
        {
            var result = new XElement("UVTemplate");

            result.SetAttributeValue("id", Id);
            result.SetAttributeValue("name", Name);
            result.SetAttributeValue("layerTemplate", CombineLayers.Id);

            Regions.Apply(r => result.Add(r.Save()));
            return result;
        }

        public IEnumerator<IUVRegion> GetEnumerator()
        {
            return Regions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
