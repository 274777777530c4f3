namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// Source of new Guids, so that they can be fixed where needed.
    /// </summary>
    public interface IGuidProvider
    {
        Guid NewGuid();
    }
}
