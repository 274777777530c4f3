/*
 * Holds a lazily created, shared JSON serializer and uses it to deep-copy objects through a
 * serialize-then-deserialize round trip. Current builds the instance on first read unless one was
 * assigned. Copy serializes through SerializedObjectsCache when one is set, and through Current
 * otherwise; it always deserializes through Current.
 */
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class JsonFxSerializerProvider
    {
        private static IJsonFxSerializer sInstance;

        public static ISerializedObjectsCache SerializedObjectsCache { private get; set; }

        public static IJsonFxSerializer Current
        {
            get
            {
                if (sInstance == null)
                {
                    CreateInstance();
                }
                return sInstance;
            }
            set { sInstance = value; }
        }

        public static void CreateInstance()
        {
            // The registry instance is set before the serializer is built, using a predicate that
            // returns false for every input.
            TypeRegistry.SetRegistryInstance(a => false);
            sInstance = new JsonFxSerializer(false) {WriterSettings = {MaxDepth = 35}};
        }

        public static T Copy<T>(T anyClass) where T : class
        {
            var serializedMessage = SerializedObjectsCache != null ? 
                SerializedObjectsCache.SerializeOrGetCached(anyClass) :
                Current.Serialize(anyClass);

            // The copy is a new instance rebuilt from the serialized text, so it carries only what
            // the serializer writes and reads back.
            return Current.Deserialize<T>(serializedMessage);
        }
    }
}
