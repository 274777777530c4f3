using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    /// <summary>
    /// The static data entries of one kind (cores, characters, aether shells, match reward
    /// badges), walked in the order they were given and looked up by their id.
    /// </summary>
    public abstract class DataByIdCollection<TData> : IEnumerable<TData>
    {
        private readonly IEnumerable<TData> mEntries;
        private readonly Dictionary<ulong, TData> mEntriesById;

        protected DataByIdCollection(IEnumerable<TData> entries, Func<TData, ulong> idOf)
        {
            mEntries = entries;

            // Ids must be unique: a duplicate id makes ToDictionary throw ArgumentException.
            mEntriesById = mEntries.ToDictionary(idOf, new AotCompatibleComparer<ulong>());
        }

        protected IEnumerable<TData> Entries { get { return mEntries; } }

        public IEnumerator<TData> GetEnumerator()
        {
            // Walks the sequence as passed, in its own order, not the id lookup.
            return mEntries.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public TData this[ulong id] { get { return mEntriesById[id]; } }
    }
}
