/*
 * Finds the first pair whose key Equals the given key, removes it from the list and returns its
 * value. With no match, value is default and the result is false. A null key stored in the list
 * throws.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Savegames
{
    public static class SavegameCollectionExtensions
    {
        public static bool TryRetrieveAndDelete<TValue>(this List<KeyValuePair<object, TValue>> self, object key, out TValue value)
        {
            for (int i = 0, l = self.Count; i < l; i++)
            {
                if (self[i].Key.Equals(key))
                {
                    value = self[i].Value;
                    self.RemoveAt(i);
                    return true;
                }
            }

            value = default(TValue);
            return false;
        }
    }
}
