/*
 * A component recording which team ids have spotted its entity. Teams are kept in a set, so adding
 * a team twice keeps one entry, enumeration yields each id once, and the order is unspecified.
 * Instantiate builds a new component and adds each id to it, giving a copy whose set is
 * independent of this one.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Added at runtime to an entity once a team has spotted it; holds the ids of the teams that
    /// spotted it.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    [fsIgnoreIEnumberable]
    public class SpottedComponent : IEnumerable<int>, IInstantiableComponent
    {
        [IncludeInSavegame]
        private readonly HashSet<int> mTeams = new HashSet<int>();

        [UsedImplicitly]
        public SpottedComponent() {}

        public void Add(int teamId)
        {
            mTeams.Add(teamId);
        }

        public bool Contains(int teamId)
        {
            return mTeams.Contains(teamId);
        }

        public IEnumerator<int> GetEnumerator()
        {
            return mTeams.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the typed one, so both walk the same set.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public object Instantiate()
        {
            var copy = new SpottedComponent();
            foreach (int teamId in mTeams)
            {
                copy.Add(teamId);
            }
            return copy;
        }
    }
}
