/*
 * Supplies colour tags written as six-digit hex codes in square brackets, plus an extension method
 * that wraps a string between one such tag and the closing tag [-].
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Definitions
{
    public static class NGUIColors
    {
        public const string White = "[FFFFFF]";
        public const string Red = "[FF0000]";
        public const string Green = "[00FF00]";
        public const string Yellow = "[FFFF00]";
        public const string CitrusYellow = "[DFFF00]";
        public const string Lightblue = "[99BBFF]";
        public const string Orange = "[FFA500]";
        public const string Cyan = "[00FFFF]";
        public const string LightGray = "[999999]";
        public const string Gray = "[444444]";

        public const string Escape = "[-]";

        /// <summary>
        /// For example, "Hit".SetNGUIColor(NGUIColors.Red) returns "[FF0000]Hit[-]". Any string is
        /// accepted as color, because it is inserted without checks.
        /// </summary>
        public static string SetNGUIColor(this string self, string color)
        {
            return string.Format("{0}{1}{2}", color, self, Escape);
        }
    }
}
