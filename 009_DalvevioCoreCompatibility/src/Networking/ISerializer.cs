/*
 * Converts between an object and its serialized form, both given as type arguments; the object
 * side must be a reference type.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public interface ISerializer {
        TSerialized Serialize<TSerializee, TSerialized>(TSerializee serializee) where TSerializee : class;
        TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized) where TSerializee : class;
    }
}
