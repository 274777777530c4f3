/*
 * Two-valued result type, OK or FAILED, with no further detail.
 */
namespace JalroRix.Networking.Polling {
    public enum HTTPResult {
        OK,
        FAILED
    }
}
