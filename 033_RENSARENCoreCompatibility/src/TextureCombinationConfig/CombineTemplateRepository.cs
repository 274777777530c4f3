/*
 * Loads every CombineTemplate child of an XML root into a dictionary keyed by template name,
 * building each one as a new T that parses its own element. Templates are reached by name through
 * the public indexer, or by numeric Id through the interface indexer.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml.Linq;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    public class CombineTemplateRepository<T> : ICombineTemplateRepository, IEnumerable<ICombineTemplate> where T : ICombineTemplate, new()
    {
        private readonly Dictionary<string, ICombineTemplate> mTemplates = new Dictionary<string, ICombineTemplate>();

        public ICombineTemplate this[string identifier]
        {
            // Uses the dictionary indexer, so an unknown name throws KeyNotFoundException rather
            // than returning null.
            get { return mTemplates[identifier]; }
            internal set { mTemplates[identifier] = value; }
        }

        ICombineTemplate ICombineTemplateRepository.this[int identifier]
        {
            // Scans all templates for the Id and returns null when none matches. Only names are
            // checked for uniqueness, so templates may share an id, and then whichever comes first
            // in dictionary order is returned.
            get { return mTemplates.Values.FirstOrDefaultAotCompatible(l => l.Id == identifier); }
        }

        public void LoadFromXml(TextReader reader)
        {
            XElement.Load(reader)
                .Elements("CombineTemplate")
                .Apply(c => this.AddItem(c, new T()));
        }

        private void AddItem(XElement xElement, ICombineTemplate item)
        {
            item.LoadFromXml(xElement);

            // The element must be parsed before this check, because the name comes from the XML.
            if (mTemplates.ContainsKey(item.Name))
            {
                throw new DuplicateNameException(item.Name);
            }
            mTemplates[item.Name] = item;
        }

        public System.Collections.Generic.IEnumerator<ICombineTemplate> GetEnumerator()
        {
            return this.mTemplates.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
