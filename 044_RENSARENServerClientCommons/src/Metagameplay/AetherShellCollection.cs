/*
 * Indexes the available aether shells, which are skill data, by their Id through the
 * DataByIdCollection base.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class AetherShellCollection : DataByIdCollection<ISkillData>, IAetherShellCollection
    {
        public AetherShellCollection(IEnumerable<ISkillData> availableAetherShells) : base(availableAetherShells, s => s.Id)
        {
        }
    }
}
