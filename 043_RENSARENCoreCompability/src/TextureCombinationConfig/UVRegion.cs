/*
 * Reads and writes one UV region as a UVRegion XML element with id, name, offset and scale
 * attributes. LoadFromXml fills the properties from an element and parses offset and scale as
 * "(x/y)" text through ParseVector, while Save builds a new element from the current property
 * values.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Utilities;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.TextureCombinationConfig
{
    public class UVRegion : IUVRegion
    {
        /// <summary>
        /// Each component is an optional leading "0." or "1." followed by digits, so "(0.5/1.25)"
        /// yields x "0.5" and y "1.25".
        /// </summary>
        private readonly Regex mVector2DRegex = new Regex(@"\((?<x>([0-1]\.)?[0-9]*)/(?<y>([0-1]\.)?[0-9]*)\)");

        public int Id { get; set; }

        public string Name { get; set; }

        public Vector2D Offset { get; set; }

        public Vector2D Scale { get; set; }

        public void LoadFromXml(XElement node)
        {
            // A node with another name is rejected before any property changes, but a later offset
            // or scale failure leaves Id and Name already assigned.
            if (node.Name != XName.Get("UVRegion")) throw new InvalidStaticDataException("Node is not a UVRegion");

            Id = node.GetIntAttribute("id");
            Name = node.GetAttributeValue("name");
            Offset = ParseVector(node, "offset");
            Scale = ParseVector(node, "scale");
        }

        public XElement Save()
        {
            var xml = new XElement("UVRegion");
            xml.SetAttributeValue("id", Id);
            xml.SetAttributeValue("name", Name);
            xml.SetAttributeValue("offset", Offset);
            xml.SetAttributeValue("scale", Scale);

            return xml;
        }

        private Vector2D ParseVector(XElement node, string name)
        {
            // If the pattern finds no match, both groups are empty, TryParse fails, and the
            // exception names the attribute.
            var result = mVector2DRegex.Match(node.GetAttributeValue(name));

            float x, y;
            if (!float.TryParse(result.Groups["x"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) throw new InvalidStaticDataException(string.Format("{0} not in correct format", name));
            if (!float.TryParse(result.Groups["y"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out y)) throw new InvalidStaticDataException(string.Format("{0} not in correct format", name));

            return new Vector2D(x, y);
        }
    }
}
