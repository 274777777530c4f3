/*
 * Looks up one skill by activity id, or lists all aether shell skills.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ISkillDataExtractor {
        ISkillData Extract(ulong activityId);
        IEnumerable<ISkillData> ExtractAetherShells();
    }
}
