/*
 * Replaces each <key> in a text with its value from the lookup and leaves unknown keys as they
 * are, so "Hi <name>!" with name mapped to Bob becomes "Hi Bob!".
 */
using System.Text.RegularExpressions;

namespace RENSAREN.Core.Compatibility.TextProcessing
{
	public class RegexTextValueReplacer : ITextValueReplacer
	{
		private static readonly Regex sFindValues = new Regex(@"\<(?<value>.*?)\>");

		private readonly ITextValueReplacements mReplacements;

		public RegexTextValueReplacer(ITextValueReplacements replacements)
		{
			mReplacements = replacements;
		}

		public string Replace (string text)
		{
			if (text == null)
				return string.Empty;
            var match = sFindValues.Match(text);
            while (match.Success)
            {
                string replacement;
				if(mReplacements.TryGet(match.Groups["value"].Captures[0].Value, out replacement))
                {
					text = text.Remove(match.Index, match.Length).Insert(match.Index, replacement);
                }
                // The next search starts one character past the match start, so a replacement's
                // text after its first character is scanned again.
                match = sFindValues.Match(text, match.Index + 1);
            }

			return text;
		}
	}
}
