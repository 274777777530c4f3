/*
 * Choice an exception handler returns: ignore the exception, repeat the request, or rethrow it.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public enum ProcessingOption {
        IgnoreException,
        RepeatRequest,
        RethrowException
    }
}
