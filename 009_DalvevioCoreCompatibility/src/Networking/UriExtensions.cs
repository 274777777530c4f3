/*
 * Appends a relative part to a base URI by text joining in UrlFormatter.Combine; the format
 * variant runs string.Format first.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.Core.Compatibility.Networking
{
    public static class UriExtensions
    {
        public static Uri Combine(this Uri self, Uri relativePart)
        {
            return self.Combine(relativePart.ToString());
        }

        public static Uri Combine(this Uri self, string relativePart)
        {
            // new Uri(string) accepts only absolute URIs, so the joined text must be absolute or
            // this throws.
            return new Uri(UrlFormatter.Combine(self, relativePart));
        }

        [StringFormatMethod("format")]
        public static Uri CombineFormat(this Uri self, string format, params object[] parameters)
        {
            return self.Combine(string.Format(format, parameters));
        }
    }
}
