using System;
using System.Collections;
using System.Collections.Generic;

namespace FENREREN.Lib.HTTP
{
    /// <summary>
    /// Header names and values of a request. Names compare without case, as in HTTP; a name may
    /// carry several values.
    /// </summary>
    public class Headers : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> mHeaders = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A header needs a name");
            }
            mHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public bool Contains(string name)
        {
            return mHeaders.Exists(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return mHeaders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
