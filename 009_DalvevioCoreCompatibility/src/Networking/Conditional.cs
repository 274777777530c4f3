/*
 * Writes a request URI and its response body to the console; the compiler removes calls to it from
 * builds made without the DEBUG symbol.
 */
using System;
using System.Diagnostics;

namespace Dalvevio.Core.Compatibility.Networking
{
    public static class Conditional
    {
        [Conditional("DEBUG")]
        public static void PrintResponseBody(Uri requestUri, string responseBody)
        {
            System.Console.WriteLine("Request to {0} yielded response:\n{1}", requestUri, responseBody);
        }
    }
}
