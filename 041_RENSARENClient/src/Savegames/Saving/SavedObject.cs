/*
 * Holds named saved values in a map where each name can be stored only once: Store throws
 * ArgumentException on a repeated name. Count and enumeration feed the serializers, and ToString
 * prints the pairs in braces.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedObject : ISavedValue, IEnumerable<KeyValuePair<string, ISavedValue>>
	{
		private readonly Dictionary<string, ISavedValue> mProperties = new Dictionary<string, ISavedValue>();

		internal SavedObject()
		{
		}

		public IEnumerator<KeyValuePair<string, ISavedValue>> GetEnumerator()
		{
			return mProperties.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count
		{
			get { return mProperties.Count; }
		}

		public void Store(string name, ISavedValue value)
		{
			if (mProperties.ContainsKey(name))
			{
				throw new System.ArgumentException(string.Format("Property '{0}' already exists in this object", name), "name");
			}
			mProperties.Add(name, value);
		}

		public override string ToString()
		{
			// Doubled braces are literal braces, so properties a and b holding ints 1 and 2 print
			// as {a=1, b=2}.
			return string.Format("{{{0}}}", string.Join(", ", mProperties.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value)).ToArray()));
		}
	}
}
