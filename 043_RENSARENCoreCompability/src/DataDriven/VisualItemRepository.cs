using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.DataDriven
{
    /// <summary>
    /// Holds visual items keyed by name, nested ones included. TItem is created for each
    /// "VisualItem" element, TReference for each "VisualItemReference" element, which stands for an
    /// item of this repository and is not stored itself.
    /// </summary>
    public class VisualItemRepository<TItem, TReference> : IVisualItemRepository
        where TItem : IVisualItem, new()
        where TReference : IVisualItem, new()
    {
        private readonly ITextureItemTypeRepository mTypes;
        private readonly IUVTemplateRepository mTemplates;
        private readonly Dictionary<string, IVisualItem> mItems = new Dictionary<string, IVisualItem>();

        public VisualItemRepository(ITextureItemTypeRepository types, IUVTemplateRepository templates)
        {
            mTypes = types;
            mTemplates = templates;
        }

        public void LoadFromXml(TextReader reader)
        {
            // Every element below the root is an item or a reference; items from earlier loads are
            // kept.
            XElement.Load(reader).Elements().Apply(c => Load(c));
        }

        public IVisualItem Load(XElement node)
        {
            if (node.Name == XName.Get("VisualItemReference"))
            {
                return new TReference().LoadFromXml(node, mTypes, mTemplates, this);
            }

            if (node.Name != XName.Get("VisualItem"))
                throw new InvalidStaticDataException(string.Format("Node is neither a visual item nor a reference: {0}", node.Name));

            var item = new TItem().LoadFromXml(node, mTypes, mTemplates, this);
            // Names must be unique across all loads, nested items included.
            if (mItems.ContainsKey(item.Name))
            {
                throw new DuplicateNameException(item.Name);
            }
            mItems[item.Name] = item;
            return item;
        }

        public IVisualItem this[string identifier]
        {
            // Throws KeyNotFoundException for an unknown name.
            get { return mItems[identifier]; }
        }

        public IVisualItem this[int id]
        {
            // Searches linearly by id and returns null when nothing matches.
            get { return mItems.Values.FirstOrDefaultAotCompatible(i => i.Id == id); }
        }

        public IEnumerator<IVisualItem> GetEnumerator()
        {
            return mItems.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
