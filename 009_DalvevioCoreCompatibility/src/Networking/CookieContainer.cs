/*
 * Keeps the last Set-Cookie header value seen in a response and sends it unchanged as the Cookie
 * header of later requests. A response without the header leaves the stored value in place.
 */
namespace Dalvevio.Core.Compatibility.Networking
{
    public class CookieContainer : ICookieContainer
    {
        private string mCookie;

        public void SaveCookies(IHttpResponse response)
        {
            string setCookie = response.GetHeader("Set-Cookie");
            if (setCookie != null)
            {
                mCookie = setCookie;
            }
        }

        public void AddCookies(IWebRequest request)
        {
            if (mCookie != null)
            {
                request.AddHeader("Cookie", mCookie);
            }
        }
    }
}
