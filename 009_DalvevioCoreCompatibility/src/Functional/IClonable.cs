/*
 * Covariant clone contract, so a clonable of a derived type can be used as one of its base type.
 */
namespace Dalvevio.Core.Compatibility.Functional {
    public interface IClonable<out T> {
        T Clone();
    }
}
