/*
 * Maps uppercased language aliases to two-letter ISO 639-1 codes. The table is loaded from a
 * resource at construction, and callers can register more aliases. ParseLanguage accepts either a
 * registered alias or a two-letter string that matches a stored code.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Format
{
	public class KnownLanguageNames
	{
		private readonly Dictionary<string, string> mKnownLanguageNames = new Dictionary<string, string>();

		public KnownLanguageNames()
		{
			ParseResourceFile();
		}

		private void ParseResourceFile()
		{
			var records = Properties.Resources.Iso6391Languages.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			records.Apply(ParseResourceRecord);
		}

		private void ParseResourceRecord(string record)
		{
			// Each record is code,alias, with parts[0] the code and parts[1] the alias. A record
			// without a comma throws IndexOutOfRangeException.
			var parts = record.Split(',');
			RegisterAlias(parts[1], parts[0]);
		}

		public void RegisterAlias(string aliasName, string languageCode)
		{
			var upperCaseAliasName = aliasName.ToUpperInvariant();

			if (languageCode.Length != 2)
			{
				throw new ArgumentException(String.Format("Language Code must have exactly two characters. Was \"{0}\".", languageCode));
			}

			// Keys are uppercased, so registering the same alias twice in any casing throws.
			if (mKnownLanguageNames.ContainsKey(upperCaseAliasName))
			{
				throw new ArgumentException(String.Format(
					"Alias \"{0}\" is already registered for language {1}", aliasName, mKnownLanguageNames[upperCaseAliasName]));
			}

			mKnownLanguageNames.Add(upperCaseAliasName, languageCode);
		}

		private string GetLanguageCode(string upperCaseInput)
		{
			return mKnownLanguageNames[upperCaseInput];
		}

		private bool ContainsValue(string upperCaseInput)
		{
			return mKnownLanguageNames.ContainsValue(upperCaseInput);
		}

		public Iso6391Language ParseLanguage(string fromString)
		{
			var upperCaseInput = fromString.ToUpperInvariant();

			if (mKnownLanguageNames.ContainsKey(upperCaseInput))
			{
				return new Iso6391Language(GetLanguageCode(upperCaseInput));
			}

			// This branch returns the uppercased input itself, and only when it equals a
			// registered code exactly.
			if (upperCaseInput.Length == 2 && ContainsValue(upperCaseInput))
			{
				return new Iso6391Language(upperCaseInput);
			}

			throw new ArgumentException(String.Format("Could not parse \"{0}\" as valid ISO 639-1 language", fromString));
		}
	}
}
