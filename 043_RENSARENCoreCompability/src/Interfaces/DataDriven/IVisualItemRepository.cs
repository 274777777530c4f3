/*
 * Enumerable store of visual items, looked up by string identifier or by int id, that can also
 * Load an item from an XElement.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.Interfaces.DataDriven
{
    public interface IVisualItemRepository : IEnumerable<IVisualItem>
    {
        IVisualItem this[string identifier] { get; }

        IVisualItem this[int id] { get; }

		IVisualItem Load(XElement node);
    }
}
