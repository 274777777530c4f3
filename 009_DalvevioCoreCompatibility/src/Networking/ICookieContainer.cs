/*
 * Saves cookies from a response and adds cookies to a request.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public interface ICookieContainer {
        void SaveCookies(IHttpResponse response);
        void AddCookies(IWebRequest request);
    }
}
