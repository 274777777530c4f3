/*
 * A visual node with an id, a name, a texture item and a mesh item that also enumerates child
 * IVisualItems, so items form a tree; AddChild attaches a child, and Traverse takes an action to
 * run over items. LoadFromXml reads a node with help from the texture type, UV template and item
 * repositories, and Save writes an XElement.
 */
using System;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;

namespace RENSAREN.Core.Compability.Interfaces.DataDriven
{
	public interface IVisualItem : System.Collections.Generic.IEnumerable<IVisualItem>
	{
        int Id { get; set; }
        string Name { get; set; }
        TextureItem Texture { get; set; }
        MeshItem Mesh { get; set; }

		void AddChild(IVisualItem child);
		void Traverse(Action<IVisualItem> operation);
        IVisualItem LoadFromXml(XElement node, ITextureItemTypeRepository typeRepository, IUVTemplateRepository templateRepository, IVisualItemRepository itemRepository);
        XElement Save();
	}
}
