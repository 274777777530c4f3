/*
 * Untyped and generic views of a static data table; each has a count and finds a record by its
 * long id through the indexer or GetById.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    using System.Collections.Generic;

    public interface IDataTable : IEnumerable<IStaticDataRecord> {
        int Count { get; }
        IStaticDataRecord this[long id] { get; }
        IStaticDataRecord GetById(long id);
    }

    public interface IDataTable<T> : IEnumerable<T> where T : IStaticDataRecord {
        int Count { get; }
        T this[long id] { get; }

        T GetById(long id);
    }
}
