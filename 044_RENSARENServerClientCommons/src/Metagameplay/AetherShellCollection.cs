using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class AetherShellCollection : IAetherShellCollection
    {
        private readonly IEnumerable<ISkillData> mAetherShells;
        private readonly Dictionary<ulong, ISkillData> mAetherShellsById;
        public AetherShellCollection(IEnumerable<ISkillData> availableAetherShells)
        {
            mAetherShells = availableAetherShells;

            // Ids must be unique: a duplicate id makes ToDictionary throw ArgumentException.
            mAetherShellsById = mAetherShells.ToDictionary(c => c.Id, new AotCompatibleComparer<ulong>());
        }

        public IEnumerator<ISkillData> GetEnumerator()
        {
            // Walks the sequence as passed, in its own order, not the id lookup.
            return mAetherShells.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public ISkillData this[ulong aetherShellId] { get { return mAetherShellsById[aetherShellId]; } }
    }
}
