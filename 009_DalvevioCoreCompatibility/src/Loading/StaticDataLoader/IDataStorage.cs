/*
 * Stores static data records and fetches one back by its type and id.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    using System;

    public interface IDataStorage {
        void Add(IStaticDataRecord record);
        IStaticDataRecord Get(Type type, long id);
    }
}
