/*
 * A read-only list of loaded array elements, each wrapped once in a LoadedValue when the list is
 * built, so callers index or enumerate wrapped values.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class LoadedArray: IEnumerable<LoadedValue>
    {
        private readonly List<LoadedValue> mValues;
        
        public int Count => this.mValues.Count;

        public LoadedValue this[int index] => this.mValues[index];

        public LoadedArray(object[] values)
        {
            // Wrapping is eager, and a null values array throws here.
            this.mValues = values.Select(o => new LoadedValue(o)).ToList();
        }

        public IEnumerator<LoadedValue> GetEnumerator()
        {
            return this.mValues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
