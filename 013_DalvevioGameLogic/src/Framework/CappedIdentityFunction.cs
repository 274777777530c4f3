using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using JsonFx.Json;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Numeric;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// Identity function, which also caps the return value within minimum and maximum.
    /// </summary>
    public class CappedIdentityFunction : IFloatFunction, IJsonSerializableObject
    {
        #region IJsonSerializableObject
        /// <summary>
        /// Id is not in this map, so it is not saved or loaded through JSON.
        /// </summary>
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"Minimum", new SerializableMember(this, "Minimum")},
                    {"Maximum", new SerializableMember(this, "Maximum")},
                    {"ThrowOnMismatch", new SerializableMember(this, "ThrowOnMismatch")},
                };
        }
        #endregion

        #region Members

        /// <summary>
        /// Lower bound of the returned value.
        /// </summary>
        public float Minimum { get; set; }

        /// <summary>
        /// Upper bound of the returned value.
        /// </summary>
        public float Maximum { get; set; }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the input does not fulfill the range check instead of 
        /// simply clamping it to the range [Minimum, Maximum] silently.
        /// </summary>
        public bool ThrowOnMismatch { get; set; }

        #endregion

        #region Implementation of IIdentifiable

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public ulong Id { get; set; }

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
            // Values exactly equal to Minimum or Maximum are allowed. With ThrowOnMismatch off, an
            // input outside the range is quietly clamped, so with [0, 10], 12 gives 10.
            if(ThrowOnMismatch)
            {
                if (input < Minimum || input > Maximum)
                {
                    throw new ArgumentException(string.Format("Value {0} is not between {1} and {2}.", input, Minimum, Maximum));
                }
            }
            
            return input.Clamp(Minimum, Maximum);
        }
        #endregion
    }
}
