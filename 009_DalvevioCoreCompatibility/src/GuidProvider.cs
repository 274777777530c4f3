/*
 * Supplies new GUIDs through the IGuidProvider interface by calling Guid.NewGuid each time.
 */
namespace Dalvevio.Core.Compatibility
{
    using System;

    public class GuidProvider : IGuidProvider
    {
        #region IGuidProvider implementation

        public Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        #endregion
    }
}
