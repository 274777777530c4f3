using System;

namespace Dalvevio.Core.Compatibility.Format
{
	/// <summary>
	/// A language by its two-letter ISO 639-1 code, as KnownLanguageNames parses it. Two instances
	/// are equal when their codes are equal, ignoring case.
	/// </summary>
	public sealed class Iso6391Language
	{
		public Iso6391Language(string code)
		{
			if (code == null) throw new ArgumentNullException("code");
			Code = code;
		}

		public string Code { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as Iso6391Language;
			return other != null && string.Equals(Code, other.Code, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return Code.ToUpperInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return Code;
		}
	}
}
