/*
 * Placeholder lookup backed by a dictionary. The default constructor creates an empty one, while
 * the other keeps the caller's dictionary, so the caller's later changes show through.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.TextProcessing
{
	public class DictionaryTextValueReplacements : ITextValueReplacements
	{
		private IDictionary<string, string> mLookup;

		public DictionaryTextValueReplacements()
		{
			mLookup = new Dictionary<string, string>();
		}

		public DictionaryTextValueReplacements(IDictionary<string, string> lookup)
		{
			mLookup = lookup;
		}

		public bool TryGet(string key, out string replacement)
		{
			return mLookup.TryGetValue(key, out replacement);
		}

		public void Add(string value, string replacement)
		{
			// With the default Dictionary, adding an existing key throws ArgumentException.
			mLookup.Add(value, replacement);
		}
	}

}
