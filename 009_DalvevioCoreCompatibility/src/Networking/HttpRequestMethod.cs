/*
 * HTTP verbs a request can use here: GET, POST and PATCH.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public enum HttpRequestMethod {
        Get,
        Post,
        Patch
    }
}
