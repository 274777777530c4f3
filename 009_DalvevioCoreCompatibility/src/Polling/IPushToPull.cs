/*
 * Contract for an object driven by repeated OnTick calls.
 */
namespace Dalvevio.Core.Compatibility.Polling {
    public interface IPushToPull {
        void OnTick();
    }
}
