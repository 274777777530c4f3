/*
 * Holds one combine layer's id, name and order, and converts it to and from a CombineLayer XML
 * element. Save writes the same three attributes that LoadFromXml reads, so a saved layer loads
 * back unchanged.
 */
using System.Xml.Linq;
using RENSAREN.Core.Compatibility.Utilities;

namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	public class CombineLayer : ICombineLayer
	{
		public int Id
		{
			get; set;
		}

		public string Name
		{
			get; set;
		}

		public int Order
		{
			get; set;
		}

		public void LoadFromXml(XElement node)
		{
			// Any other element name is rejected before a property is touched.
			if (node.Name != XName.Get("CombineLayer"))
			{
				throw new InvalidStaticDataException("Node is not a CombineLayer");
			}

			Id = node.GetIntAttribute("id");
			Name = node.GetAttributeValue("name");
			Order = node.GetIntAttribute("order");
		}

		public XElement Save()
		{
			var xElement = new XElement((XName)"CombineLayer");
			xElement.SetAttributeValue((XName)"id", Id);
			xElement.SetAttributeValue((XName)"name", Name);
			xElement.SetAttributeValue((XName)"order", Order);
			return xElement;
		}
	}
}
