namespace RENSAREN.Core.Compatibility
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// Combines the List type from .NET with protobuf-net compatibility.
    /// </summary>
    [ProtoContract]
    public class ExtendedList<T> : List<T>
    {
        /// <summary>
        /// Exposes the list itself as protobuf member 1, so the list's elements are serialised and
        /// deserialised as a repeated field of this type.
        /// </summary>
        [ProtoMember(1)]
        private List<T> Members
        {
            get { return this; }
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ExtendedList()
        {
        }

        /// <summary>
        /// Creates a new instance of this class. The given <paramref name="values"/> list is transformed to a new extended list, using
        /// the given <paramref name="transform"/> function and additional initial capacity.
        /// </summary>
        /// <param name="values">The list of values that will be transformed and added to the new created extended list.</param>
        /// <param name="transform">The transformation function used to adjust the new list instance.</param>
        /// <param name="additionalCapacity">The amount of additional initial capacity for the new list.</param>
        public ExtendedList(List<T> values, Func<T, T> transform, int additionalCapacity = 0)
            : base(values.Count + additionalCapacity)
        {
            // Capacity is reserved up front for all values plus the extra room, so these adds do
            // not reallocate. For example, 3 values with additionalCapacity 2 give capacity 5.
            foreach (var value in values)
            {
                this.Add(transform(value));
            }
        }

        /// <summary>
        /// Creates a new instance of this class. The given <paramref name="enumerable"/> instance is enumerated and added
        /// to this list instance.
        /// </summary>
        /// <param name="enumerable">The <see cref="IEnumerable{T}"/> instance where the values will be added from to this instance.</param>
        public ExtendedList(IEnumerable<T> enumerable) : base(enumerable)
        {
        }

        /// <summary>
        /// This overload lets collection initialisers add a whole sequence as one entry; it appends
        /// every item in order.
        /// </summary>
        public void Add(IEnumerable<T> items)
        {
            this.AddRange(items);
        }
    }
}
