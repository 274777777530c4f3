/*
 * Collects the status effect ids an entity starts with, with repeats removed by a set that is not
 * saved. Instantiate gives the copy its own set, so adding to one does not change the other.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

    namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class InitialStatusEffectComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public HashSet<ulong> InitialStatusEffects { get; private set; }

        public InitialStatusEffectComponent()
        {
            InitialStatusEffects = new HashSet<ulong>();
        }

        public object Instantiate()
        {
            return new InitialStatusEffectComponent
            {
                InitialStatusEffects = new HashSet<ulong>(InitialStatusEffects)
            };
        }

        public void Add(ulong statusEffectId)
        {
            InitialStatusEffects.Add(statusEffectId);
        }

        public void AddRange(IEnumerable<int> statusEffectIds)
        {
            // Each int is cast to ulong. In the default unchecked context a negative id becomes a
            // very large value, e.g. -1 becomes ulong.MaxValue.
            statusEffectIds.Apply(id => InitialStatusEffects.Add((ulong)id));
        }
        
    }
}
