/*
 * Wraps a string in the NGUI markup tags for bold, italic, underline or strikethrough, one style
 * per call; calling it again on the result stacks the tags.
 */
namespace RENSAREN.Core.Compatibility
{
	public static class NGUIStyle
	{


		public enum Style
		{
			BOLD,
			ITALIC,
			UNDERLINE,
			STRIKETHROUGH
		}

		public const string BOLD = "[b]";
		public const string BOLD_END = "[/b]";
		public const string ITALIC = "[i]";
		public const string ITALIC_END = "[/i]";
		public const string UNDERLINE = "[u]";
		public const string UNDERLINE_END = "[/u]";
		public const string STRIKETHROUGH = "[s]";
		public const string STRIKETHROUGH_END = "[/s]";

		/// <summary>
		/// For example "Hi".SetStyle(Style.BOLD) gives "[b]Hi[/b]"; a null string yields just the
		/// two tags, since string.Format writes a null argument as nothing.
		/// </summary>
		public static string SetStyle(this string self, Style style)
		{
		    switch (style)
		    {
                case Style.BOLD:
			        return string.Format("{0}{1}{2}", BOLD, self, BOLD_END);
                case Style.ITALIC:
			        return string.Format("{0}{1}{2}", ITALIC, self, ITALIC_END);
                case Style.UNDERLINE:
			        return string.Format("{0}{1}{2}", UNDERLINE, self, UNDERLINE_END);
                case Style.STRIKETHROUGH:
			        return string.Format("{0}{1}{2}", STRIKETHROUGH, self, STRIKETHROUGH_END);
                // Reached only by an integer cast to Style outside the four members, and the input
                // text is then dropped.
                default:
			        return "unknown style";
		    }
		}
	}
}
