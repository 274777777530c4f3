/*
 * Declares an enumerable character data collection indexed by character id, plus Available()
 * returning its own sequence of characters.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;

    public interface ICharacterCollection : IEnumerable<ICharacterData>
    {
        #region properties
        ICharacterData this[ulong characterId] { get; }
        #endregion

        IEnumerable<ICharacterData> Available();
    }
}
