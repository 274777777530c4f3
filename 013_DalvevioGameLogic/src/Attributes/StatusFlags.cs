/*
 * A set of flag Ids in which presence means the flag is on. The indexer maps true and false to Set
 * and Unset. Enumeration yields the Ids currently set, in no guaranteed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Attributes
{
    /// <summary>
    /// A set-based container for unparameterized binary status flags.
    /// </summary>
    public class StatusFlags : IEnumerable<ulong>
    {
        private readonly HashSet<ulong> mSet = new HashSet<ulong>();

        public bool this[ulong flagId]
        {
            get { return IsSet(flagId); }
            set
            {
                // Assigning true adds the Id and assigning false removes it. Both do nothing if
                // the flag is already in that state.
                if (value)
                {
                    Set(flagId);
                }
                else
                {
                    Unset(flagId);
                }
            }
        }

        public void Set(ulong flagId)
        {
            mSet.Add(flagId);
        }

        public void Unset(ulong flagId)
        {
            mSet.Remove(flagId);
        }

        public bool IsSet(ulong flagId)
        {
            return mSet.Contains(flagId);
        }

        public IEnumerator<ulong> GetEnumerator()
        {
            return mSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
