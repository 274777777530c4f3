namespace RENSAREN.Core.Compatibility
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Provides NGUI colors contants and respective extension methods to apply these to strings.
    /// </summary>
    public static class NGUIColors
    {
        /// <summary>
        /// The color used for items of 'Physical' type
        /// </summary>
        public static readonly Color COLOR_PHYSICAL = Color.CreateFromHex(0xFFAC26);

        /// <summary>
        /// The color used for items of 'Tech' type
        /// </summary>
        public static readonly Color COLOR_TECH = Color.CreateFromHex(0x18A385);

        /// <summary>
        /// The color used for items of 'Magic' type
        /// </summary>
        public static readonly Color COLOR_MAGIC = Color.CreateFromHex(0x5242B9);

        /// <summary>
        /// The color used for items of 'Special' type
        /// </summary>
        public static readonly Color COLOR_SPECIAL = Color.CreateFromBytes(181, 230, 29);
        
        /// <summary>
        /// The color used for the heath change pop up displayed on players/agents being hit by allies
        /// </summary>
        public static readonly Color COLOR_HEALTH_POPUP_ALLY = Color.CreateFromHex(0x0EB831);

        /// <summary>
        /// The color used for the heath change pop up displayed on players/agents being hit
        /// </summary>
        public static readonly Color COLOR_HEALTH_POPUP_NEUTRAL = Color.CreateFromHex(0xCDB200);

        /// <summary>
        /// The color for successful interactions with agents and nuyen pod
        /// </summary>
        public static readonly Color COLOR_INTERACTION_SUCCEEDED = Color.CreateFromHex(0x52D921);

        /// <summary>
        /// The color for RENSAREN specific 'Orange'
        /// </summary>
        public static readonly Color COLOR_RENSAREN_ORANGE = Color.CreateFromBytes(255, 108, 18);

        /// <summary>
        /// The color for RENSAREN specific 'Bright Lime Green'
        /// </summary>
        public static readonly Color COLOR_RENSAREN_GREEN = Color.CreateFromBytes(181, 230, 29);

        /// <summary>
        /// The color for RENSAREN specific 'Light Blue'
        /// </summary>
        public static readonly Color COLOR_RENSAREN_BLUE = Color.CreateFromBytes(102, 192, 229);
        
        /// <summary>
        /// The color for RENSAREN specific 'Red'
        /// </summary>
        public static readonly Color COLOR_RENSAREN_RED = Color.CreateFromBytes(233, 3, 4);
        
        /// <summary>
        /// The color for RENSAREN specific 'Orange' like nuyen
        /// </summary>
        public static readonly Color COLOR_RENSAREN_ORANGE_NUYEN = Color.CreateFromBytes(255, 157, 25);

        /// <summary>
        /// The color for RENSAREN specific 'Cyan'
        /// </summary>
        public static readonly Color COLOR_RENSAREN_CYAN = Color.CreateFromBytes(5, 253, 253);
        
		/// <summary>
		/// Colors the name of friendly NPCs
		/// </summary>
	    public static readonly Color COLOR_RENSAREN_FRIENDLY = Color.CreateFromHex(0xE6 << 16 | 0xE8 << 8 | 0x23);

        /// <summary>
        /// Colors quest markers or quest texts
        /// </summary>
        public static readonly Color COLOR_RENSAREN_CAMPAIGN = Color.CreateFromBytes(255, 158, 23);
        /// <summary>
        /// The color for RENSAREN platform 'White'
        /// </summary>
        public static readonly Color COLOR_WHITE = Color.CreateFromFloat(1, 1, 1, 1);

        /// <summary>
        /// Light gray color RENSAREN platform, used for bases
        /// </summary>
        public static readonly Color COLOR_LIGHT_GRAY = Color.CreateFromHex(0x999999);

        /// <summary>
        /// This is white at half opacity; the alpha is 0.5 on a 0 to 1 scale.
        /// </summary>
        public static readonly Color COLOR_RENSAREN_WHITE_50 = Color.CreateFromFloat(1f, 1f, 1f, 0.5f);

        /// <summary>
        /// The markup constants use the NGUI form "[RRGGBB]" in hex. Text after one stays in that
        /// colour until the "[-]" escape.
        /// </summary>
        public const string White = "[FFFFFF]";
        public const string Red = "[FF0000]";
        public const string DarkRed = "[990000]";
        public const string Green = "[00FF00]";
        public const string UIOrange = "[FF6C12]";
        public const string UIBlue = "[A4BAC6]";
        public const string UIGrey = "[7B8E9A]";
        public const string Yellow = "[FFFF00]";
        public const string CitrusYellow = "[DFFF00]";
        public const string Lightblue = "[99BBFF]";
        public const string Orange = "[FFA500]";
        public const string Cyan = "[00FFFF]";
        public const string LightGray = "[999999]";
        public const string Gray = "[444444]";

        /** Default NGUI color"escape character" */
        private const string ESCAPE = "[-]";

        /// <summary>
        /// The color for RENSAREN specific 'Bright Lime Green'
        /// </summary>
        public const string RENSAREN_Green = "[B5E61D]";

        /// <summary>
        /// The color for RENSAREN specific 'Red'
        /// </summary>
        public const string RENSAREN_Red = "[E90304]";

        /// <summary>
        /// The color for RENSAREN specific 'Orange'
        /// </summary>
        public const string RENSAREN_Orange = "[FF6C12]";

        /// <summary>
        /// The color for RENSAREN specific 'Light Blue'
        /// </summary>
        public const string RENSAREN_Blue = "[66C0E5]";

        /// <summary>
        /// The color for RENSAREN specific 'Cyan'
        /// </summary>
        public const string RENSAREN_Cyan = "[05EBEB]";

        /// <summary>
        /// The color for RENSAREN specific 'Orange' like nuyen
        /// </summary>
        public const string RENSAREN_Orange_Nuyen = "[FF9D19]";

        /// <summary>
        /// Null or empty input is returned unchanged, so no empty colour tag pair is produced.
        /// Otherwise the text is wrapped, for example "Hi" with Red gives "[FF0000]Hi[-]".
        /// </summary>
        public static string SetNGUIColor(this string self, string color)
        {
            return string.IsNullOrEmpty(self) ? self : string.Format("{0}{1}{2}", color, self, ESCAPE);
        }

        /// <summary>
        /// The colour is converted with ToNGUI and then goes through the same null and empty rule
        /// as the string overload.
        /// </summary>
        public static string SetNGUIColor(this string self, Color color)
        {
            return self.SetNGUIColor(color.ToNGUI());
        }

        /// <summary>
        /// Removes every bracketed sequence, including style tags and any plain text in square
        /// brackets. The lazy ".*?" stops at the first "]", so "[b]x[/b]" gives "x" and not an
        /// empty string.
        /// </summary>
        public static string StripNGUITags(this string self)
        {
            return Regex.Replace(self, @"(\[.*?\])*", "");
        }
    }
}
