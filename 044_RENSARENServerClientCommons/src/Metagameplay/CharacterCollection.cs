using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class CharacterCollection : ICharacterCollection
    {
        private readonly IEnumerable<ICharacterData> mCharacters;
        private readonly Dictionary<ulong, ICharacterData> mCharactersById;
        public CharacterCollection(IEnumerable<ICharacterData> availableCharacters)
        {
            mCharacters = availableCharacters;

            // Ids must be unique: a duplicate id makes ToDictionary throw ArgumentException.
            mCharactersById = mCharacters.ToDictionary(c => c.Id, new AotCompatibleComparer<ulong>());
        }

        public IEnumerator<ICharacterData> GetEnumerator()
        {
            // Walks the sequence as passed, in its own order, not the id lookup.
            return mCharacters.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public ICharacterData this[ulong characterId] { get { return mCharactersById[characterId]; } }

        /// <summary>
        /// Only the entries marked IsAvailable, in the order of the whole collection.
        /// </summary>
        public IEnumerable<ICharacterData> Available()
        {
            return mCharacters.Where(c => c.IsAvailable);
        }
    }
}
