using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class CharacterCollection : DataByIdCollection<ICharacterData>, ICharacterCollection
    {
        public CharacterCollection(IEnumerable<ICharacterData> availableCharacters) : base(availableCharacters, c => c.Id)
        {
        }

        /// <summary>
        /// Only the entries marked IsAvailable, in the order of the whole collection.
        /// </summary>
        public IEnumerable<ICharacterData> Available()
        {
            return Entries.Where(c => c.IsAvailable);
        }
    }
}
