/*
 * A dictionary of status values keyed by Id. It offers lookup, a strict Add, add-or-replace, and a
 * Reset that resets each contained value. It serializes as a single "Values" member, and
 * deserialization replaces the whole dictionary object.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    /// <summary>
    /// A container of <see cref="IStatusValue" />s.
    /// </summary>
    public class StatusValueContainer : IStatusValueContainer, IJsonSerializableObject
    {
        #region IJsonSerializableObject members

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {
                        "Values",
                        new SerializableMember(this, typeof (Dictionary<ulong, IStatusValue>),
                                               (o, v) => ((StatusValueContainer) o).mValues = (Dictionary<ulong, IStatusValue>) v,
                                               (o) => ((StatusValueContainer) o).mValues)
                    }
                };
        }

        #endregion

        /// <summary>
        /// Keys use the AoT-compatible ulong comparer.
        /// </summary>
        private Dictionary<ulong, IStatusValue> mValues = new Dictionary<ulong, IStatusValue>(new AotCompatibleComparer<ulong>());

        #region Public interface

        #region Implementation of IContainerOfIdentifiables<IStatusValue>

        public IStatusValue this[ulong id]
        {
            // An unknown Id throws KeyNotFoundException from the dictionary indexer.
            get { return GetById(id); }
        }

        public bool DoesContain(ulong id)
        {
            return mValues.ContainsKey(id);
        }

        #endregion

        #region Implementation of IEnumerable

        public IEnumerator<IStatusValue> GetEnumerator()
        {
            // Enumeration order is unspecified, and adding or replacing entries while enumerating
            // throws.
            return mValues.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Implementation of IAppendableContainerOfIdentifiables<IStatusValue>

        public void Add(IStatusValue rhs)
        {
            // A duplicate Id throws, so AddMany stops at the first duplicate and keeps the items
            // added before it.
            mValues.Add(rhs.Id, rhs);
        }

        public void AddMany(IEnumerable<IStatusValue> rhs)
        {
            rhs.Apply(Add);
        }

        private void Set(IStatusValue rhs)
        {
            // Overwrites any existing entry with the same Id.
            mValues[rhs.Id] = rhs;
        }

        public void AddOrReplace(IStatusValue rhs)
        {
            Set(rhs);
        }

        public void AddOrReplaceMany(IEnumerable<IStatusValue> rhs)
        {
            rhs.Apply(Set);
        }

        #endregion

        #region Implementation of IContainerOfIdentifiables<IStatusValue>

        public IStatusValue GetById(ulong id)
        {
            return mValues[id];
        }

        #endregion

        #region Reset

        public void Reset()
        {
            // Resets the values in place without changing the dictionary's entries.
            mValues.Values.Apply(v => v.Reset());
        }

        #endregion

        #endregion
    }
}
