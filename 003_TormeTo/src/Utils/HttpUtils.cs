/*
 * Percent-encodes and decodes text through System.Uri.
 */
using System;


namespace TormeTo.Utils
{
    public class HttpUtils
    {
        public static string UrlEncode(string text)
        {
            return System.Uri.EscapeDataString(text);
        }

        public static string UrlDecode(string text)
        {       
            // Plus signs become spaces first, so form-style encoded text decodes as it would in a
            // query string.
            text = text.Replace("+", " "); 
            return System.Uri.UnescapeDataString(text);
        }
    }

}
