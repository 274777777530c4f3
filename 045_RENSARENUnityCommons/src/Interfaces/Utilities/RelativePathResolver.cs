/*
 * Turns a target path into one relative to a base path by building URIs from both, letting Uri
 * compute the relative URI, unescaping it and swapping forward slashes for the platform directory
 * separator.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public class RelativePathResolver
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Nah")]
        public static string ToRelativePath(string from, string to)
        {
            var fromUri = new Uri(from);
            var toUri = new Uri(to);

            var relativeUri = fromUri.MakeRelativeUri(toUri);
            var relativePath = Uri.UnescapeDataString(relativeUri.ToString());
            return relativePath.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
