/*
 * Declares a core data collection that enumerates, indexes by core id, and offers Available().
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;

    public interface ICoreCollection : IEnumerable<ICoreData>
    {
        #region properties
        ICoreData this[ulong coreId] { get; }
        #endregion

        IEnumerable<ICoreData> Available();
    }
}
