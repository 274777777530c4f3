using System.IO;
using System.Text;

namespace Dalvevio.Core.Compatibility
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text as a readable UTF-8 stream (without byte order mark), positioned at its start.
        /// </summary>
        public static Stream ToStream(this string self)
        {
            return new MemoryStream(new UTF8Encoding(false).GetBytes(self));
        }
    }
}
