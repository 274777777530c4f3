/*
 * Describes one UV region by id, name, offset and scale, loaded from and saved to a UVRegion XML
 * element. Offset and scale come from attributes written as "(x/y)" pairs, which ParseVector turns
 * into Vector2D values.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	using System.Text.RegularExpressions;
    using System.Globalization;
    using System.Xml.Linq;
    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.Core.Compatibility.Utilities;

    public class UVRegion : IUVRegion
    {
        /// <summary>
        /// Matches "(x/y)" where each part is either plain digits or a 0 or 1 followed by a dot and
        /// digits. For example, "(0.25/1.5)" gives x 0.25 and y 1.5, while "(2.5/1)" does not match
        /// at all.
        /// </summary>
        private readonly Regex mVector2DRegex = new Regex(@"\((?<x>([0-1]\.)?[0-9]*)/(?<y>([0-1]\.)?[0-9]*)\)");

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public Vector2D Offset
        {
            get;
            set;
        }

        public Vector2D Scale
        {
            get;
            set;
        }

        public void LoadFromXml(XElement node)
        {
            if (node.Name != XName.Get("UVRegion"))
            {
                throw new InvalidStaticDataException("Node is not a UVRegion");
            }
            Id = node.GetIntAttribute("id");

            Name = node.GetAttributeValue("name");

            Offset = this.ParseVector(node, "offset");

            Scale = this.ParseVector(node, "scale");
        }

        public XElement Save()
        {
            var xElement = new XElement((XName)"UVRegion");
            xElement.SetAttributeValue((XName)"id", Id);
            xElement.SetAttributeValue((XName)"name", Name);
            xElement.SetAttributeValue((XName)"offset", Offset);
            xElement.SetAttributeValue((XName)"scale", Scale);
            return xElement;
        }

        private Vector2D ParseVector(XElement node, string name)
        {
            // The regex is not anchored, so the first "(x/y)" anywhere in the attribute is used.
            // When nothing matches, both groups are empty, parsing fails and the format exception
            // is thrown.
            var match = this.mVector2DRegex.Match(node.GetAttributeValue(name));
            float x;
            // float.TryParse with the invariant culture expects a dot as the decimal separator.
            if (!float.TryParse(match.Groups["x"].Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x))
            {
                throw new InvalidStaticDataException(string.Format("{0} not in correct format", name));
            }
            float y;
            if (!float.TryParse(match.Groups["y"].Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y))
            {
                throw new InvalidStaticDataException(string.Format("{0} not in correct format", name));
            }
            return new Vector2D(x, y);
        }
    }
}
