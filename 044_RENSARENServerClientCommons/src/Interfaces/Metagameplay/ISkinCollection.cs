/*
 * Declares an enumerable of skin data that is also indexed by skin id.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;
    public interface ISkinCollection : IEnumerable<ISkinData>
    {
        #region properties
        ISkinData this[ulong skinId] { get; }
        #endregion
    }
}
