/*
 * Makes a relative path from one absolute path to another using Uri, unescapes it and swaps '/'
 * for the platform separator.
 */
using System;
using System.IO;

namespace RENSAREN.UnityCommons.Utilities
{
    public class RelativePathResolver
    {
        public static string ToRelativePath(string from, string to)
        {
            var fromUri = new Uri(from);
            var toUri = new Uri(to);
            // From "C:\a\b\" to "C:\a\b\c d\e.txt" gives "c d\e.txt" on Windows; without the
            // trailing separator "b" counts as a file and the result starts with "b\".
            return Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString()).Replace('/',
                Path.DirectorySeparatorChar);
        }
    }
}
