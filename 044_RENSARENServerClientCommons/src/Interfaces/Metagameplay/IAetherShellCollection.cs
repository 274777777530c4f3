/*
 * Declares an enumerable of shell skill data that can also be indexed by shell id.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;

    public interface IAetherShellCollection : IEnumerable<ISkillData>
    {
        #region properties
        ISkillData this[ulong aetherShellId] { get; }
        #endregion
    }
}
