/*
 * Joins the text of its arguments so each joint has one slash: "a/" and "/b" give "a/b", and "a"
 * and "b" also give "a/b".
 */
using System.Linq;
using System.Text;

namespace Dalvevio.Core.Compatibility.Networking
{
    public static class UrlFormatter
    {
        public static string Combine(params object[] parts)
        {
            var builder = new StringBuilder();

            foreach (var part in parts.Select(p => p.ToString()))
            {
                if (builder.Length > 0)
                {
                    var lastPartEndsWithSlash = builder[builder.Length - 1] == '/';
                    // An empty part after the first has no index 0 and throws here; a null part
                    // already throws in ToString.
                    var nextPartStartsWithSlash = part[0] == '/';
                    if (lastPartEndsWithSlash && nextPartStartsWithSlash != false)
                    {
                        builder.Length--;
                    }
                    else if (!lastPartEndsWithSlash && !nextPartStartsWithSlash)
                    {
                        builder.Append('/');
                    }
                }
                builder.Append(part);
            }
            return builder.ToString();
        }
    }
}
