/*
 * A layer with an id, a name and an integer Order, loaded from and saved to XML.
 */
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    public interface ICombineLayer
    {
        int Id { get; }
        string Name { get; }
        int Order { get; }

        void LoadFromXml(XElement node);
        XElement Save();
    }
}
