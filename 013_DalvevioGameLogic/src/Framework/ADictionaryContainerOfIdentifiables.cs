/*
 * A base for containers that store items by their own Id in a dictionary keyed by the AoT wrapper.
 * It provides lookup with a descriptive error, a strict Add, add-or-replace, and enumeration of
 * the values. It also builds one SerializableMember for the dictionary, which subclasses expose.
 * On deserialization that member refills the existing dictionary through AddMany instead of
 * adopting the incoming object.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    public abstract class ADictionaryContainerOfIdentifiables<T> : IAppendableContainerOfIdentifiables<T> where T : IIdentifiable
    {
        /// <summary>
        /// Readonly, so the reference never changes; deserialization clears it and refills it.
        /// </summary>
        protected readonly IDictionary<AotValueTypeWrapper<ulong>, T> Dictionary =
            new Dictionary<AotValueTypeWrapper<ulong>, T>();

        protected readonly SerializableMember SerializableValuesMember;

        public ADictionaryContainerOfIdentifiables()
        {
            // Built in the constructor because it captures this instance.
            SerializableValuesMember =
                new SerializableMember(this,
                                       typeof (Dictionary<AotValueTypeWrapper<ulong>, T>),
                                       SetValueDictionary, GetValueDictionary);
        }

        private static object GetValueDictionary(object o)
        {
            return ((ADictionaryContainerOfIdentifiables<T>) o).Dictionary;
        }

        private static void SetValueDictionary(object o, object v)
        {
            var container = (ADictionaryContainerOfIdentifiables<T>) o;
            var dictionary = (Dictionary<AotValueTypeWrapper<ulong>, T>) v;
            // Each item is re-added under its own Id, so the incoming keys are ignored. Two values
            // with the same Id throw partway through the refill.
            container.Dictionary.Clear();
            container.AddMany(dictionary.Values);
        }

        #region IContainerOfIdentifiables<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }

        public T this[ulong id]
        {
            get { return GetById(id); }
        }

        public T GetById(ulong id)
        {
            if (!DoesContain(id))
            {
                // Example message: "Key (7) was not found in AttributeContainer<IAttribute>".
                throw new KeyNotFoundException(string.Format("Key ({0}) was not found in {1}<{2}>", id, GetType().Name,
                                                             typeof (T).Name));
            }
            // The ulong Id converts implicitly to the wrapper key.
            return Dictionary[id];
        }

        public bool DoesContain(ulong id)
        {
            return Dictionary.ContainsKey(id);
        }

        #endregion

        #region IAppendableContainerOfIdentifiables<T> Members

        public void Add(T rhs)
        {
            // A duplicate Id throws, so AddMany stops at the first duplicate and keeps the earlier
            // items.
            Dictionary.Add(rhs.Id, rhs);
        }

        public void AddMany(IEnumerable<T> rhs)
        {
            rhs.Apply(Add);
        }

        public void AddOrReplace(T rhs)
        {
            // Replaces any existing item with the same Id.
            Dictionary[rhs.Id] = rhs;
        }

        public void AddOrReplaceMany(IEnumerable<T> rhs)
        {
            rhs.Apply(AddOrReplace);
        }

        #endregion
    }
}
