/*
 * Lets decoders read typed fields by name from a loaded property map. The constructor copies the
 * map into LoadedValue wrappers. Each typed TryGet looks the name up and leaves the conversion to
 * LoadedValue.TryCast, so the type rules live there. The base class keeps the raw dictionary,
 * which is what a parent's TryCast wraps again when a nested object is read.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class LoadedObject: LoadedValue, IEnumerable<KeyValuePair<string, LoadedValue>>
    {
        private readonly Dictionary<string, LoadedValue> mProperties;

        public LoadedObject(Dictionary<string, object> properties): base(properties)
        {
            // ToDictionary without a comparer uses the default string comparer, so lookups are
            // case-sensitive whatever the source dictionary's comparer was.
            this.mProperties = properties.ToDictionary(p => p.Key, p => new LoadedValue(p.Value));
        }

        public IEnumerator<KeyValuePair<string, LoadedValue>> GetEnumerator()
        {
            return this.mProperties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        
        public bool TryGet(string name, out LoadedValue value)
        {
            return this.mProperties.TryGetValue(name, out value);
        }

        public bool Has(string name)
        {
            return this.mProperties.ContainsKey(name);
        }

        /// <summary>
        /// Every value is stored as a plain LoadedValue, so this gives LoadedValue and not the type
        /// of the data. It throws KeyNotFoundException for a missing name.
        /// </summary>
        public Type TypeOf(string name)
        {
            return this.mProperties[name].GetType();
        }
        
        /// <summary>
        /// A missing name and a wrong type both give false and 0. A stored long or double is not an
        /// int.
        /// </summary>
        public bool TryGet(string name, out int intValue)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out intValue);
            intValue = 0;
            return false;
        }

        public bool TryGet(string name, out float intValue)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out intValue);
            intValue = 0.0f;
            return false;
        }

        public bool TryGet(string name, out bool intValue)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out intValue);
            intValue = false;
            return false;
        }

        /// <summary>
        /// A name stored with a null value succeeds with null, so the return value tells a null
        /// entry apart from a missing name.
        /// </summary>
        public bool TryGet(string name, out string stringValue)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out stringValue);
            stringValue = null;
            return false;
        }

        public bool TryGet(string name, out LoadedArray array)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out array);
            array = null;
            return false;
        }

        /// <summary>
        /// Succeeds only when the raw value is already an instance of T. No dictionary is converted
        /// into T.
        /// </summary>
        public bool TryGet<T>(string name, out T @object) where T : class, new()
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out @object);
            @object = default(T);
            return false;
        }

        /// <summary>
        /// Each call builds a new LoadedObject, re-wrapping all nested properties.
        /// </summary>
        public bool TryGet(string name, out LoadedObject @object)
        {
            if (this.mProperties.TryGetValue(name, out var value))
                return value.TryCast(out @object);
            @object = null;
            return false;
        }

        public override string ToString()
        {
            // For a=1 and b=null this gives LoadedObject(a=LoadedValue(1),b=LoadedValue(<null>)).
            return string.Format("{0}({1})", nameof(LoadedObject),  string.Join(",", this.mProperties.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value)).ToArray()));
        }
    }
}
