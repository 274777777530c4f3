/*
 * A named UV region with an id, a 2D offset and a scale, read from and written to an XML node.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Xml.Linq;
    using Math;

    public interface IUVRegion
    {
        int Id { get; }

        string Name { get; }

        Vector2D Offset { get; }

        Vector2D Scale { get; }

        void LoadFromXml(XElement node);

        XElement Save();
    }
}
