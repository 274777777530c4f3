/*
 * Texture item type with an id and a name, one LayerReference and a sequence of RegionReference
 * values, read through LoadFromXml and written through Save.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using RENSAREN.Core.Compatibility.TextureCombinationConfig;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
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
