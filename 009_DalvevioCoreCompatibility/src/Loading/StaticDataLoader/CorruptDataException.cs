using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    /// <summary>
    /// Static data that cannot be loaded as it stands, for example a record without a required
    /// subnode or two constants sharing one id.
    /// </summary>
    [Serializable]
    public class CorruptDataException : Exception
    {
        public CorruptDataException(string message) : base(message)
        {
        }
    }
}
