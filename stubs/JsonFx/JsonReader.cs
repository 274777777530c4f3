// Stand-in for the JsonFx JsonReader: reads one JSON text (a string or a TextReader) into the
// asked type, the same way as JsonDataReader.
using System;
using System.IO;

namespace JsonFx.Json
{
    public class JsonReader
    {
        private readonly TextReader mInput;
        private readonly JsonReaderSettings mSettings;

        public JsonReader(string input) : this(new StringReader(input ?? string.Empty), new JsonReaderSettings())
        {
        }

        public JsonReader(TextReader input) : this(input, new JsonReaderSettings())
        {
        }

        public JsonReader(TextReader input, JsonReaderSettings settings)
        {
            if (input == null) throw new ArgumentNullException("input");
            mInput = input;
            mSettings = settings ?? new JsonReaderSettings();
        }

        public T Deserialize<T>()
        {
            object result = Deserialize(typeof(T));
            return result == null ? default(T) : (T)result;
        }

        public object Deserialize(Type type)
        {
            return new JsonDataReader(mSettings).Deserialize(mInput, type);
        }
    }
}
