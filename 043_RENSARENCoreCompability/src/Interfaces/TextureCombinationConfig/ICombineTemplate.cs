/*
 * An enumerable set of combine layers with its own id and name; layers are looked up by int id,
 * and the template is read from and written to XML.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    public interface ICombineTemplate : IEnumerable<ICombineLayer>
    {
        int Id { get; }

        string Name { get; }

        ICombineLayer this[int id] { get; }

        void LoadFromXml(XElement element);

        XElement Save();
    }
}
