using System.IO;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class StreamUtilities
    {
        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="input">The input stream.</param>
        /// <param name="output">The output stream.</param>
        /// <exception cref="System.Exception">If the memorystream has more than <see cref="Int32.MaxValue" /> bytes.</exception>
        public static void CopyStream(Stream input, Stream output)
        {
            // A MemoryStream is written out directly from its whole buffer, regardless of its
            // current Position.
            var memoryStream = input as MemoryStream;
            if (memoryStream != null)
            {
                memoryStream.WriteTo(output);
                return;
            }

            var buffer = new byte[0x00002000];

            int bytesRead; //8kb
            // Copies until Read returns 0; the streams are neither rewound nor closed.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// Copies the stream to a byte array.
        /// </summary>
        /// <param name="input">The input stream.</param>
        /// <returns>The byte array</returns>
        /// <exception cref="System.Exception">If the memorystream has more than <see cref="Int32.MaxValue" /> bytes.</exception>
        public static byte[] CopyStreamToByteArray(Stream input)
        {
            // ToArray on a MemoryStream copies its entire contents regardless of Position.
            if (input is MemoryStream)
            {
                return ((MemoryStream) input).ToArray();
            }

            // Uses a 16 KB buffer (0x4000 bytes); the input stream is not disposed.
            var buffer = new byte[0x00004000];


            using (var output = new MemoryStream())
            {
                int bytesRead;
                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                }
                return output.ToArray();
            }
        }
    }
}
