/*
 * Holds an ordered list of saved values that callers fill with Add. Enumeration and Length feed
 * the serializers, and ToString prints the items in brackets, separated by commas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavedArray : ISavedValue, IEnumerable<ISavedValue>
	{
		private readonly List<ISavedValue> mValues = new List<ISavedValue>();

		internal SavedArray()
		{
		}

		public IEnumerator<ISavedValue> GetEnumerator()
		{
			return mValues.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(ISavedValue value)
		{
			mValues.Add(value);
		}

		public int Length
		{
			get { return mValues.Count; }
		}

		public override string ToString()
		{
			// Each element prints through its own ToString, and an empty array prints as [].
			return string.Format("[{0}]", string.Join(", ", mValues.Select(v => v.ToString()).ToArray()));
		}
	}
}
