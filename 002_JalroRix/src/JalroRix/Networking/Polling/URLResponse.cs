using System;
using System.Net;

namespace JalroRix.Networking.Polling
{
    /// <summary>
    /// The answer to a URLRequest, parsed from the raw HTTP text: a 200 status gives OK, any other
    /// status or text that is no HTTP answer gives FAILED. ResultText is the body after the header.
    /// </summary>
    public class URLResponse
    {
        public HTTPResult Result { get; private set; }

        public int StatusCode { get; private set; }

        public String ResultText { get; private set; }

        private URLResponse(HTTPResult result, int statusCode, String resultText)
        {
            Result = result;
            StatusCode = statusCode;
            ResultText = resultText;
        }

        public static URLResponse HandleResponseString(String response)
        {
            // Status line "HTTP/1.x 200 OK", header lines, an empty line, then the body.
            int headerEnd = response.IndexOf("\r\n\r\n");
            String header = headerEnd < 0 ? response : response.Substring(0, headerEnd);
            String body = headerEnd < 0 ? "" : response.Substring(headerEnd + 4);

            int lineEnd = header.IndexOf("\r\n");
            String statusLine = lineEnd < 0 ? header : header.Substring(0, lineEnd);
            String[] parts = statusLine.Split(' ');
            int statusCode;
            if (parts.Length < 2 || !parts[0].StartsWith("HTTP/") || !Int32.TryParse(parts[1], out statusCode))
            {
                return new URLResponse(HTTPResult.FAILED, 0, body);
            }
            return new URLResponse(statusCode == (int)HttpStatusCode.OK ? HTTPResult.OK : HTTPResult.FAILED, statusCode, body);
        }
    }
}
