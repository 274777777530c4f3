/*
 * Supplies the definitions of all cores through the single call ExtractAllCores.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ICoreDataExtractor {
        IEnumerable<ICoreData> ExtractAllCores();
    }
}
