/*
 * Gives access to static data tables keyed by record type, both by direct lookup and by
 * enumerating every type-table pair.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IDataAccess : IEnumerable<KeyValuePair<Type, IDataTable>> {
        IDataTable GetTable(Type type);
    }
}
