/*
 * Loads every ItemType child of an XML root into a dictionary keyed by type name, creating each
 * entry as a new T that parses its own element. Both the name and the numeric Id must be unique
 * across the repository. Lookups work by either one.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	using System.Data;
    using System.IO;
    using System.Xml.Linq;
    using Dalvevio.Core.Compatibility.Functional;

	using System.Collections;
	using System.Collections.Generic;

    public class TextureItemTypeRepository<T> : ITextureItemTypeRepository, IEnumerable<ITextureItemType> where T : ITextureItemType, new()
    {
        public ITextureItemType this[string identifier]
        {
            get
            {
                ITextureItemType item;
                if (this.mTypes.TryGetValue(identifier, out item))
                {
                    return item;
                }
                int id;
                // Falls back to reading the identifier as an Id. For example, "12" with no type
                // named "12" returns the type whose Id is 12, while an unknown non-numeric name
                // returns null.
                return int.TryParse(identifier, out id) ? this[id] : null;
            }
            internal set
            {
                this.mTypes[identifier] = value;
            }
        }

        public ITextureItemType this[int id]
        {
            get
            {
                // Linear scan over all types; returns null when no Id matches.
                return this.mTypes.Values.FirstOrDefaultAotCompatible(i => i.Id == id);
            }
        }

        public void LoadFromXml(TextReader reader)
        {
            var document = XElement.Load(reader);
            document.Elements("ItemType").Apply(c => this.AddItem(c, new T()));
        }

        private void AddItem(XElement xElement, ITextureItemType item)
        {
            item.LoadFromXml(xElement);
            
            // A clash on Id alone is still reported as a duplicate name, carrying the new item's
            // name.
            if (mTypes.ContainsKey(item.Name) || this.mTypes.Values.Any(i => i.Id == item.Id))
            {
                throw new DuplicateNameException(item.Name);
            }
            mTypes[item.Name] = item;
        }

        public IEnumerator<ITextureItemType> GetEnumerator()
        {
            return this.mTypes.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
		{
		    return this.GetEnumerator();
		}

        private readonly Dictionary<string, ITextureItemType> mTypes = new Dictionary<string, ITextureItemType>();
    }
}
