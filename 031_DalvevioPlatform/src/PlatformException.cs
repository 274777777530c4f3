/*
 * An exception carrying a PlatformError, with a message such as "PlatformError: StorageCorrupted",
 * so handlers can branch on the field.
 */
using System;

namespace Dalvevio.Platform
{
    public class PlatformException : Exception
    {
        public readonly PlatformError PlatformError;

        public PlatformException(PlatformError error) : base(string.Format("PlatformError: {0}", error.ToString()))
        {
            PlatformError = error;
        }
    }
}
