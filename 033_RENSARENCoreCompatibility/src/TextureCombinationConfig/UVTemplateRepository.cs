/*
 * Holds UV templates keyed by name and fills them from XML. LoadFromXml parses the document and
 * creates a new T for each UVTemplate child of the root. Each T reads its own element, using the
 * combine-template repository passed to the constructor, and is then stored under its Name.
 * Lookups go either by name through the dictionary or by numeric Id through a scan of the stored
 * values. Enumeration yields the stored templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    public class UVTemplateRepository<T> : IUVTemplateRepository where T : IUVTemplate, new()
    {
        private readonly ICombineTemplateRepository mCombineTemplates;
        private readonly Dictionary<String, IUVTemplate> mTemplates = new Dictionary<String, IUVTemplate>();

        public UVTemplateRepository(ICombineTemplateRepository combineTemplates)
        {
            mCombineTemplates = combineTemplates;
        }

        public IUVTemplate this[String identifier]
        {
            // An unknown name throws KeyNotFoundException from the dictionary.
            get { return mTemplates[identifier]; }
            // Assigning here overwrites an existing entry without the duplicate check that AddItem
            // applies.
            internal set { mTemplates[identifier] = value; }
        }

        public IUVTemplate this[Int32 identifier]
        {
            // Lookup by Id walks every stored template with the Id predicate, so its cost grows
            // with the number of templates.
            get { return mTemplates.Values.FirstOrDefaultAotCompatible(t => t.Id == identifier); }
        }

        public void LoadFromXml(TextReader reader)
        {
            XDocument document = XDocument.Load(reader);

            document.Root.Elements("UVTemplate").Apply(c => AddItem(c, new T()));
        }

        private void AddItem(XElement xElement, IUVTemplate item)
        {
            // The item must load before the check, because its Name is only known after it has
            // read its element.
            item.LoadFromXml(xElement, mCombineTemplates);

            // A repeated name throws DuplicateNameException, and templates added earlier in the
            // same load stay in the dictionary.
            if (mTemplates.ContainsKey(item.Name))
            {
                throw new DuplicateNameException(item.Name);
            }
            mTemplates[item.Name] = item;
        }

        public IEnumerator<IUVTemplate> GetEnumerator()
        {
            return mTemplates.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
