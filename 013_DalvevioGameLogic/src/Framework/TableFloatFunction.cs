using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// A function that looks up values from a table for a given input.
    /// </summary>
    public class TableFloatFunction : IFloatFunction, IJsonSerializableObject
    {
        #region IJsonSerializableObject
        /// <summary>
        /// This map does not include ThrowOnMismatch. It saves the id, the table and the lookup
        /// strategy.
        /// </summary>
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"Id", new SerializableMember(this, "Id")},
                    {"Table", new SerializableMember(this, "Table")},
                    {"LookupStrategy", new SerializableMember(this, "LookupStrategy")},
                };
        }
        #endregion

        #region Properties

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The table, which holds the original values.
        /// </summary>
        public Dictionary<float, float> Table { get; set; }

        /// <summary>
        /// The strategy used to conduct the table lookups.
        /// </summary>
        public IDictionaryLookupStrategy LookupStrategy { get; set; }

        #endregion

        #region Implementation of IFunction<float,float>
        /// <summary>
        /// <see cref="IFunction"/>
        /// </summary>
        public IEnumerable<float> Execute(IEnumerable<float> input)
        {
            return input.Select(Execute);
        }

        /// <summary>
        /// <see cref="IFunction"/>
        /// </summary>
        public float Execute(float input)
        {
            return LookupStrategy.GetValueFor(Table, input);
        }
        #endregion        
    }
}
