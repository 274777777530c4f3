/*
 * Loads many UV templates from one XML document and keys them by name. Each UVTemplate child
 * becomes a new T that loads itself against the combine template repository given to the
 * constructor. Templates can then be looked up by name, by numeric id, or enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;

namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
    public class UVTemplateRepository<T> : IUVTemplateRepository where T : IUVTemplate, new()
    {
        private readonly ICombineTemplateRepository mCombineTemplates;
        /// <summary>
        /// Keys are template names, so a name is unique within one repository.
        /// </summary>
        private readonly Dictionary<string, IUVTemplate> mTemplates = new Dictionary<string, IUVTemplate>();

        public UVTemplateRepository(ICombineTemplateRepository combineTemplates)
        {
            mCombineTemplates = combineTemplates;
        }

        public void LoadFromXml(TextReader reader)
        {
            XElement.Load(reader).Elements("UVTemplate").Apply(c => AddItem(c, new T()));
        }

        /// <summary>
        /// The item is loaded before the duplicate check, because its name is only known after
        /// loading. On a duplicate, templates added earlier stay in the dictionary.
        /// </summary>
        void AddItem(XElement xElement, IUVTemplate item)
        {
            item.LoadFromXml(xElement, mCombineTemplates);
            if (mTemplates.ContainsKey(item.Name))
            {
                throw new DuplicateNameException(item.Name);
            }
            mTemplates[item.Name] = item;
        }

        public IUVTemplate this[string identifier]
        {
            // An unknown name throws KeyNotFoundException, as with any Dictionary lookup.
            get { return mTemplates[identifier]; }
            // Overwrites an existing entry without the duplicate check that AddItem does.
            internal set { mTemplates[identifier] = value;  }
        }

        public IUVTemplate this[int identifier]
        {
            // Scans every template in turn, so a lookup by id costs more as the repository grows.
            get { return mTemplates.Values.FirstOrDefaultAotCompatible(t => t.Id == identifier); }
        }

        public IEnumerator<IUVTemplate> GetEnumerator()
        {
            return mTemplates.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
