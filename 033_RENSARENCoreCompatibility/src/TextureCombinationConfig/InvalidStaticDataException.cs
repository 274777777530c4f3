/*
 * Signals XML static data whose element name or values can't be loaded.
 */
using System;

namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    public class InvalidStaticDataException : Exception
    {
        public InvalidStaticDataException(string message)
            : base(message)
        {
        }
    }
}
