/*
 * Enumerable set of UV regions indexed by int id and tied to an ICombineTemplate. LoadFromXml
 * takes the combine template repository alongside the element being read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    public interface IUVTemplate : IEnumerable<IUVRegion> {
        int Id { get; }
        string Name { get; }
        ICombineTemplate CombineLayers { get; }

        IUVRegion this[int id] { get; }

        void LoadFromXml(XElement element, ICombineTemplateRepository combineTemplates);
        XElement Save();
    }
}
