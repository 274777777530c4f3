using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    /// <summary>
    /// A named area of a texture, given by an offset and a scale.
    /// </summary>
    public interface IUVRegion
    {
        int Id { get; }
        string Name { get; }
        Vector2D Offset { get; }
        Vector2D Scale { get; }

        void LoadFromXml(XElement node);

        /// <summary>
        /// Saves data as xml element
        /// </summary>
        /// <returns>xml element with all data</returns>
        XElement Save ();
    }
}
