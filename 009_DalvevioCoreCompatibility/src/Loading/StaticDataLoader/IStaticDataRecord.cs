/*
 * Base contract for static data records, each with a long Id, which data tables and storage use
 * for lookup.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    public interface IStaticDataRecord {
        long Id { get; }
    }
}
