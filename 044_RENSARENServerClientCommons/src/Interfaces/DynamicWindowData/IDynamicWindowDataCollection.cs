/*
 * A JSON-serializable, enumerable collection of identifiable items, also exposed as a list.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public interface IDynamicWindowDataCollection : IEnumerable<IIdentifiable>, IJsonSerializableObject
    {
        IList<IIdentifiable> DynamicWindowData { get; }
    }
}
