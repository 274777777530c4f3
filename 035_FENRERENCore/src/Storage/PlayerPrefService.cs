/*
 * Stores typed int, float, string and object values in a flat key-value store by adding a
 * one-letter type suffix to each caller key, so an int saved as "score" lives under "scoreI".
 * Public setters first check that none of the other three suffixed entries exists, then pass the
 * suffixed key to an abstract helper. Getters check for their own suffix and throw if it is
 * absent. Objects are binary-serialized and kept as Base64 text through the string helper.
 * Subclasses supply the raw storage: HasKeyByType and DeleteKeyHelper receive the bare key plus a
 * suffix, while the Set/Get helpers receive the already-suffixed key.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FENREREN.Lib.Loom;

namespace FENREREN.Core.Storage
{
    internal abstract class PlayerPrefService : IStorage
    {
        /// <summary>
        /// Suffixes added to caller keys; each must stay distinct or two value types would share
        /// one stored entry.
        /// </summary>
        public const string INT_KEY = "I";
        public const string FLOAT_KEY = "F";
        public const string STRING_KEY = "S";
        public const string OBJECT_KEY = "O";

        private const string DUPLICATE_KEY_FOR_VALUE_TYPES_EXCEPTION = "Key has already been used for other value types";
        private const string KEY_NOT_FOUND = "Key not found";

        public abstract void SetIntHelper(string key, int value);

        public abstract void SetFloatHelper(string key, float value);

        public abstract void SetStringHelper(string key, string value);

        public abstract bool HasKeyByType(string key, string type);

        public abstract int GetIntHelper(string key);

        public abstract float GetFloatHelper(string key);

        public abstract string GetStringHelper(string key);

        public abstract void DeleteKeyHelper(string key, string type);

        public abstract bool HasKey(string key);

        public abstract void DeleteAll();

        public abstract bool SaveSyncHelper();

        protected PlayerPrefService() {
        }

        public void SetInt(string key, int value)
        {
            // Throws before writing, so an int cannot be stored under a key that already holds,
            // say, a string; rewriting the same type is allowed.
            CheckOtherKeyTypesExist(key, INT_KEY);
            SetIntHelper(key + INT_KEY, value);
        }

        public void SetFloat(string key, float value)
        {
            CheckOtherKeyTypesExist(key, FLOAT_KEY);
            SetFloatHelper(key + FLOAT_KEY, value);
        }

        public void SetString(string key, string value)
        {
            CheckOtherKeyTypesExist(key, STRING_KEY);
            SetStringHelper(key + STRING_KEY, value);
        }

        public void SetObject(string key, object value)
        {
            CheckOtherKeyTypesExist(key, OBJECT_KEY);
            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, value);
                // Objects reuse string storage: the serialized bytes become Base64 text under the
                // O suffix.
                SetStringHelper(key + OBJECT_KEY, Convert.ToBase64String(memoryStream.ToArray()));
            }
        }

        /// <summary>
        /// Throws ArgumentException if the key exists under any suffix other than type; the entry's
        /// own type is skipped so overwrites succeed.
        /// </summary>
        private void CheckOtherKeyTypesExist(string key, string type)
        {
            string[] valueTypes = new string[4] { INT_KEY, FLOAT_KEY, STRING_KEY, OBJECT_KEY };

            for (int i = 0; i < valueTypes.Length; ++i)
            {
                if (type == valueTypes[i])
                    continue;

                if (HasKeyByType(key, valueTypes[i]))
                    throw new ArgumentException(DUPLICATE_KEY_FOR_VALUE_TYPES_EXCEPTION);
            }
        }

        public int GetInt(string key)
        {
            // A missing key throws rather than returning a default value.
            if (!HasKeyByType(key, INT_KEY))
                throw new ArgumentException(KEY_NOT_FOUND);

            return GetIntHelper(key + INT_KEY);
        }

        public float GetFloat(string key)
        {
            if (!HasKeyByType(key,FLOAT_KEY))
                throw new ArgumentException(KEY_NOT_FOUND);

            return GetFloatHelper(key + FLOAT_KEY);
        }

        public string GetString(string key)
        {
            if (!HasKeyByType(key, STRING_KEY))
                throw new ArgumentException(KEY_NOT_FOUND);
            return GetStringHelper(key + STRING_KEY);
        }

        public object GetObject(string key)
        {
            if (!HasKeyByType(key, OBJECT_KEY))
                throw new ArgumentException(KEY_NOT_FOUND);

            byte[] data;
            // Reverses SetObject: Base64 text back to bytes, then deserialized from a stream at
            // position zero.
            string base64 = GetStringHelper(key + OBJECT_KEY);
            data = Convert.FromBase64String(base64);

            object deserialized;
            using (var memoryStream = new MemoryStream(data, 0, data.Length)
            )
            {
                memoryStream.Write(data, 0, data.Length);
                memoryStream.Position = 0;
                var binaryFormatter = new BinaryFormatter();
                deserialized = binaryFormatter.Deserialize(memoryStream);
            }

            return deserialized;
        }

        public void DeleteKey(string key)
        {
            string[] valueTypes = new string[4] { INT_KEY, FLOAT_KEY, STRING_KEY, OBJECT_KEY };

            // Stops after the first suffix found, relying on the setters keeping at most one type
            // per key; an unknown key deletes nothing.
            for (int i = 0, found = 0; found == 0 && i < valueTypes.Length; ++i)
            {
                if (!HasKeyByType(key, valueTypes[i]))
                    continue;

                found = 1;

                DeleteKeyHelper(key, valueTypes[i]);
            }
        }

		/// <summary>
		/// Runs synchronously; the callback gets false if SaveSync throws, and the exception still
		/// propagates after the callback returns.
		/// </summary>
		public void Save(Action<bool> callback) {
			bool result = false;
			try { result = SaveSync(); }
			finally { if (callback != null) callback(result); }
        }

        public bool SaveSync() {
            return SaveSyncHelper();
        }
    }
}
