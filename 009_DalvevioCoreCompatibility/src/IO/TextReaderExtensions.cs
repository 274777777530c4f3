/*
 * Exposes a TextReader as a lazy sequence of lines.
 */
namespace Dalvevio.Core.Compatibility.IO
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class TextReaderExtensions
    {
        public static IEnumerable<string> ReadLines([NotNull] this TextReader reader)
        {
            // The null check sits outside the iterator method, so it throws as soon as ReadLines
            // is called rather than on the first MoveNext.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return ReadLinesInternal(reader);
        }

        private static IEnumerable<string> ReadLinesInternal(TextReader reader)
        {
            // Lines are read on demand until ReadLine returns null. The reader is not disposed
            // here, and each new enumeration continues from wherever the reader currently is.
            string line = reader.ReadLine();
            while (line != null)
            {
                yield return line;

                line = reader.ReadLine();
            }
        }
    }
}
