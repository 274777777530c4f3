/*
 * Builds a tree of visual items from XML and writes it back. LoadFromXml fills this item from a
 * VisualItem element, resolving texture type and template ids through the given repositories, and
 * loads every child element through the item repository. Save emits the matching element, writing
 * only the parts that are set, and nests each child's saved element. Traverse visits a node before
 * its descendants, while enumeration yields only direct children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
using Enumerable = Dalvevio.Core.Compatibility.Functional.Enumerable;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.DataDriven
{
    public class VisualItem : IVisualItem
    {
        #region Fields
        /// <summary>
        /// Direct children in document order; AddChild and LoadFromXml append here and nothing
        /// removes entries.
        /// </summary>
        private readonly List<IVisualItem> mChildElements = new List<IVisualItem>(); 
        #endregion

        #region Accessors
        public int Id { get; set; }
        public string Name { get; set; }
        public TextureItem Texture { get; set; }
        public MeshItem Mesh { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Pre-order walk: with children A and B, the order is this item, A's subtree, then B's
        /// subtree.
        /// </summary>
        public void Traverse(Action<IVisualItem> operation)
        {
            operation(this);
            this.Apply(c => c.Traverse(operation));
        }

        public IVisualItem LoadFromXml(XElement node, ITextureItemTypeRepository typeRepository, IUVTemplateRepository templateRepository, IVisualItemRepository itemRepository)
        {
            // Any other element name aborts the load before a property is set.
            if (node.Name != XName.Get("VisualItem"))
                throw new InvalidStaticDataException("Node is not a visual item");

            Id = node.GetIntAttribute("id");
            Name = node.GetAttributeValue("name");

            // A mesh failure is logged, not rethrown, so loading goes on and Mesh keeps its
            // previous value.
            try
            {
                Mesh = new MeshItem
                {
                    Name = node.GetAttributeValue("meshName"),
                    Anchor = node.GetAttributeValueOrDefault("anchor", null),
                };
            }
            catch (InvalidStaticDataException e)
            {
                Logger.Error(e.ToString());
            }

            // Texture is read only when a non-empty textureName attribute exists; otherwise it is
            // left as it was.
            if (node.GetAttributeValueOrDefault("textureName", String.Empty) != String.Empty)
            {
                int typeId = node.GetIntAttribute("type");
                // A missing templateId becomes -1, which is still passed to the template
                // repository indexer.
                int templateId = node.GetIntAttributeOrDefault("templateId", -1);

                if (typeRepository[typeId] == null)
                    throw new InvalidStaticDataException(String.Format("No such type with id {0} for item {1}", typeId, node));

                Texture = new TextureItem
                {
                    Name = node.GetAttributeValue("textureName"),
                    Type = typeRepository[typeId],
                    Template = templateRepository[templateId],
                };
            }

            // Every child element, whatever its name, goes through itemRepository.Load; existing
            // children stay, so a second load appends after them.
            mChildElements.AddRange(node.Elements().Select(itemRepository.Load));
            return this;
        }

        public XElement Save()
        {
            XElement node = new XElement("VisualItem");

            node.SetAttributeValue("id", Id);
            node.SetAttributeValue("name", Name);

            // A null Mesh or Texture leaves its attributes out, matching the optional reads in
            // LoadFromXml.
            if (Mesh != null)
            {
                node.SetAttributeValue("meshName", Mesh.Name);
                if (Mesh.Anchor != null)
                    node.SetAttributeValue("anchor", Mesh.Anchor);
            }

            if (Texture != null)
            {
                node.SetAttributeValue("textureName", Texture.Name);

                if (Texture.Type != null)
                    node.SetAttributeValue("type", Texture.Type.Id);

                if (Texture.Template != null)
                    node.SetAttributeValue("templateId", Texture.Template.Id);
            }

            mChildElements.Apply(c => node.Add(c.Save()));
            return node;
        }

        #endregion

        #region IEnumerable implementation
        public void AddChild(IVisualItem child)
        {
            mChildElements.Add(child);
        }

        public IEnumerator<IVisualItem> GetEnumerator()
        {
            return mChildElements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        } 
        #endregion
    }
}
