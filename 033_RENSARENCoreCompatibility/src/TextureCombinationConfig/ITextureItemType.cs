/*
 * Describes a texture item type with an id and a name, one layer reference and region references,
 * loaded from and saved to XML.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    public interface ITextureItemType
    {
        int Id { get; }

        string Name { get; }

        LayerReference Layer { get; }

        IEnumerable<RegionReference> RegionEnumerator { get; }

        void LoadFromXml(XElement type);

        XElement Save();
    }
}
