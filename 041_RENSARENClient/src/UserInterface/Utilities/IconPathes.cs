/*
 * Builds icon asset paths by appending fixed suffixes to a prefix with no separator. Every helper
 * except Frame goes through Combine, which joins its parts with an empty string, so Pose("hero",
 * "_red") gives "hero_red_pose". The overloads without a skin pass an empty skin, giving
 * "hero_pose".
 */
namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class IconPathes
    {
        public static string Full(string prefix) { return Combine(prefix, "_full"); }
        public static string Tiny(string prefix) { return Combine(prefix, "_tiny"); }
        public static string Clipped(string prefix) { return Combine(prefix, "_clipped"); }
        public static string Pose(string prefix) { return Pose(prefix,""); }
        public static string Pose(string prefix, string skin) { return Combine(prefix, skin, "_pose"); }
        public static string Shop(string prefix) { return Shop(prefix, ""); }
        public static string Shop(string prefix, string skin) { return Combine(prefix, skin, "_shop"); }
        public static string Button(string prefix) { return Button(prefix, ""); }
        public static string Button(string prefix, string skin) { return Combine(prefix, skin, "_button"); }
        /// <summary>
        /// string.Join with an empty separator concatenates the parts in order, treating null parts
        /// as empty.
        /// </summary>
        private static string Combine(params string[] parts) { return string.Join("", parts); }

        /// <summary>
        /// Extension on an already built path, so Button("x").DisabledIcon() gives
        /// "x_button_disabled".
        /// </summary>
        public static string DisabledIcon(this string path) { return Combine(path, "_disabled"); }

        /// <summary>
        /// The plain frame uses the prefix unchanged; the other frame variants append a suffix.
        /// </summary>
        public static string Frame(string prefix) { return prefix; }
        public static string FrameDesat(string prefix) { return Combine(prefix, "_desat"); }
        public static string FrameSepia(string prefix) { return Combine(prefix, "_sepia"); }
        public static string FrameShadow(string prefix) { return Combine(prefix, "_shadow"); }
        public static string FrameBig(string prefix) { return Combine(prefix,"_big"); }
    }
}
