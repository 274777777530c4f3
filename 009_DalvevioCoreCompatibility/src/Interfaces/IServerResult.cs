/*
 * A server result that carries only a read-only message string.
 */
namespace Dalvevio.Core.Compatibility.Interfaces {
    public interface IServerResult {
        string Message { get; }
    }
}
