/*
 * Forwards every IVisualItem member to the item whose id it holds, found in the repository
 * captured by LoadFromXml. Saving writes only that id, so loading and then saving keeps the link
 * instead of copying the item. Only Id, LoadFromXml and Save work before LoadFromXml has set the
 * repository.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Utilities;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.DataDriven
{
    /// <summary>
    /// Stands for the item with the given id in the repository it was loaded from, so one item can
    /// hang below several others. The item is looked up on each use, so it may be loaded after the
    /// reference.
    /// </summary>
    public class VisualItemReference : IVisualItem
    {
        /// <summary>
        /// Null until LoadFromXml sets it; no other member assigns it.
        /// </summary>
        private IVisualItemRepository mRepository;

        public int Id { get; set; }

        private IVisualItem Referenced
        {
            get
            {
                var item = mRepository[Id];
                // A missing id shows up on first use, not at load time, and the exception message
                // carries the id.
                if (item == null)
                    throw new InvalidStaticDataException(string.Format("No visual item with id {0} to reference", Id));
                return item;
            }
        }

        public string Name
        {
            get { return Referenced.Name; }
            // Setters write through to the shared target, so every reference holding the same id
            // sees the change.
            set { Referenced.Name = value; }
        }

        public TextureItem Texture
        {
            get { return Referenced.Texture; }
            set { Referenced.Texture = value; }
        }

        public MeshItem Mesh
        {
            get { return Referenced.Mesh; }
            set { Referenced.Mesh = value; }
        }

        public void AddChild(IVisualItem child)
        {
            Referenced.AddChild(child);
        }

        public void Traverse(Action<IVisualItem> operation)
        {
            Referenced.Traverse(operation);
        }

        public IVisualItem LoadFromXml(XElement node, ITextureItemTypeRepository typeRepository, IUVTemplateRepository templateRepository, IVisualItemRepository itemRepository)
        {
            // Only an element named exactly VisualItemReference is accepted. The texture type and
            // UV template repositories are not used.
            if (node.Name != XName.Get("VisualItemReference"))
                throw new InvalidStaticDataException("Node is not a visual item reference");

            Id = node.GetIntAttribute("id");
            mRepository = itemRepository;
            return this;
        }

        public XElement Save()
        {
            // Only the id is written. The target's name, texture, mesh and children are not
            // written here.
            var node = new XElement("VisualItemReference");
            node.SetAttributeValue("id", Id);
            return node;
        }

        public IEnumerator<IVisualItem> GetEnumerator()
        {
            return Referenced.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
