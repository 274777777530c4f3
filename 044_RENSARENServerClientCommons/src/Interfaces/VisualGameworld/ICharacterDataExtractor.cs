using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    /// <summary>
    /// Source of every character description.
    /// </summary>
    public interface ICharacterDataExtractor {
        /// <summary>
        /// Returns a lazy-capable sequence; enumerate once if extraction is costly.
        /// </summary>
        IEnumerable<ICharacterData> ExtractCharacters();
    }
}
