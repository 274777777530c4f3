/*
 * Serializes an object to a string, reusing a cached result when available.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    public interface ISerializedObjectsCache
    {
        string SerializeOrGetCached<T>(T serializableObject);
    }
}
