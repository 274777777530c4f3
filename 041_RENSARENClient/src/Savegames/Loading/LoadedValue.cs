/*
 * Holds one raw value from a loaded savegame and gives strict type tests. Each TryCast succeeds
 * only when the stored object already has that runtime type, and otherwise gives a default and
 * false. Arrays and objects are recognised by the shapes object[] and Dictionary<string, object>,
 * and each call wraps them again as a LoadedArray or LoadedObject. Equality and hashing follow the
 * wrapped object.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System;
    using System.Collections.Generic;

    public class LoadedValue: IEquatable<LoadedValue>
    {
        /// <summary>
        /// May be null. IsNull, the string cast, hashing and ToString handle that case explicitly.
        /// </summary>
        private readonly object mObject;

        public LoadedValue(object o)
        {
            this.mObject = o;
        }

        public bool Equals(LoadedValue other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // object.Equals compares boxed numbers by value, so an int 1 and a float 1 differ.
            // Dictionaries and arrays match only as the same instance.
            return Equals(this.mObject, other.mObject);
        }

        public bool IsPrimitive()
        {
            // Null counts as primitive. Types such as long or double do not.
            return this.IsNull() || this.mObject is int || this.mObject is float || this.mObject is string ||
                   this.mObject is bool;
        }

        public bool IsNull()
        {
            return mObject == null;
        }
        
        public bool TryCast(out int intValue)
        {
            // The type check is exact, so a boxed long or short fails even when its value fits.
            if (this.mObject is int)
            {
                intValue = (int) this.mObject;
                return true;
            }

            intValue = 0;
            return false;
        }

        public bool TryCast(out string stringValue)
        {
            if (this.mObject is string)
            {
                stringValue = (string) this.mObject;
                return true;
            }
            // A stored null succeeds with a null string, whereas the other scalar casts fail on
            // null.
            if (this.mObject == null)
            {
                stringValue = null;
                return true;
            }
            stringValue = null;
            return false;
        }

        public bool TryCast(out float floatValue)
        {
            if (this.mObject is float)
            {
                floatValue = (float) this.mObject;
                return true;
            }

            floatValue = 0.0f;
            return false;
        }

        public bool TryCast(out bool boolValue)
        {
            if (this.mObject is bool)
            {
                boolValue = (bool) this.mObject;
                return true;
            }

            boolValue = false;
            return false;
        }

        public bool TryCast(out LoadedArray arrayValue)
        {
            // A List<object> does not match, only values that are object[].
            if (this.mObject is object[] objects)
            {
                arrayValue = new LoadedArray(objects);
                return true;
            }

            arrayValue = null;
            return false;
        }

        public bool TryCast(out LoadedObject objectValue)
        {
            // Other map types, such as a dictionary with non-string keys, fail.
            if (this.mObject is Dictionary<string, object> dict)
            {
                objectValue = new LoadedObject(dict);
                return true;
            }

            objectValue = null;
            return false;
        }

        public bool TryCast<T>(out T @object) where T : class, new()
        {
            // A stored null or an object not assignable to T gives false.
            @object = this.mObject as T;
            return @object != null;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as LoadedValue);
        }

        public override int GetHashCode()
        {
            // Matches Equals: null values hash to 0, and equal raw values hash alike.
            if (this.mObject == null)
                return 0;
            return this.mObject.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", nameof(LoadedValue), this.mObject == null ? "<null>" : this.mObject.ToString());
        }

        /// <summary>
        /// For a LoadedObject this is the original dictionary, not the wrapped copy.
        /// </summary>
        public object UnderlyingData => this.mObject;
    }
}
