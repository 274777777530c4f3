/*
 * Float status value with an id that starts at an initial value and changes through Set or Modify;
 * each result is passed through a replaceable cap function and reported as a change feedback.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Effects;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    public class SimpleStatusValue : IStatusValue, IJsonSerializableObject
    {
        /// <summary> Expression deserializer
        /// </summary>
        [UsedImplicitly]
        public static SimpleStatusValue CreateForDeserialization()
        {
            return new SimpleStatusValue();
        }
     
        #region IJsonSerializableObject
        
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"Id", new SerializableMember(this, typeof(ulong), (o,v) => ((SimpleStatusValue)o).Id = (ulong)v, o => ((SimpleStatusValue)o).Id)},
                    {"InitialValue", new SerializableMember(this, "InitialValue")},
                    {"Current", new SerializableMember(this, typeof(float), (o,v) => ((SimpleStatusValue)o).Current = (float)v, o => ((SimpleStatusValue)o).Current)},                    
                    {"CapValueFunction", new SerializableMember(this, typeof(object), (o,v) => ((SimpleStatusValue)o).CapValueFunction = (IFloatFunction)v, o => ((SimpleStatusValue)o).CapValueFunction)},
                };
        }
        
        #endregion
        
        /// <summary>
        /// Used by CreateForDeserialization; leaves CapValueFunction null until the member map
        /// assigns it.
        /// </summary>
        private SimpleStatusValue()
        {
        }

        [UsedImplicitly]
        public float InitialValue { get; set; }

        public SimpleStatusValue(ulong id, float initialValue)
        {
            InitialValue = initialValue;
            Id = id;
            // Reset runs before the cap function is set, so the initial value is stored without
            // capping.
            Reset();
            CapValueFunction = IdentityFloatFunction.Instance;
        }

        public ulong Id { get; private set; }

        public float Current { get; private set; }

        public StatusValueChangedFeedback Modify(float delta)
        {
            var previousValue = Current;
            Current = CapValueFunction.Execute(Current + delta);
            // Example with a cap of 0 to 10: Current 8 and delta 5 give Current 10, requested
            // delta 5 and applied change 2.
            return new StatusValueChangedFeedback(Id, delta, Current - previousValue, previousValue, Current);
        }

        public void Reset()
        {
            Current = InitialValue;
        }
        
        public StatusValueChangedFeedback Set(float value)
        {
            var previousValue = Current;
            // Delta is the requested change, measured before capping.
            var delta = value - Current;
            Current = CapValueFunction.Execute(value);
            return new StatusValueChangedFeedback(Id, delta, Current - previousValue, previousValue, Current);
        }

        /// <summary>
        /// The function used to process the result after Set() or Modify().
        /// </summary>
        public IFloatFunction CapValueFunction { get; set; }
    }
}
