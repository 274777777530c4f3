/*
 * Static helpers that turn a raw tooltip fragment into styled, laid-out text. ApplyStyle wraps the
 * text in NGUI color or bold markup, or blanks it, depending on a Style value. ApplyFormat then
 * appends line breaks or a bullet prefix depending on a Format value. Resolve chains the two in
 * that order, so a fragment blanked by styling comes out empty under every format except Break.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Formats {
    using System;

    public class TooltipFormatManager {
        #region CONSTANTS
        private const string BULLETPOINT = "• ";
        private const string TECH_TYPE = "(Technical)";
        private const string MAGIC_TYPE = "(Magical)";
        #endregion

        #region FIELDS
        /// <summary>
        /// Separators used to split the input so its last token can be tested as an integer; for
        /// example, "Ammo: 12" splits into "Ammo", "", "12".
        /// </summary>
        private static readonly char[] sDelimiterChars = { ' ', ',', '.', ':', '\t' };
        #endregion


        #region METHODS
        public static string ApplyStyle(string input, Style style) {
            string output = input;

            // The split and parse run for every style, though only Ammo and Cooldown read the
            // result; a trailing delimiter leaves an empty last token, which fails to parse.
            string[] tokens = input.Split(sDelimiterChars);
            int parseResult = -1;
            bool canParse = Int32.TryParse(tokens[tokens.Length - 1], out parseResult);

            // Style.None, like any value without a case, returns the input untouched.
            switch (style) {
                case Style.DamageTech:
                    // The tech and magic cases append a type label before coloring, so the label
                    // shares the damage color.
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(string.Format("{0} {1}", input, TECH_TYPE), global::RENSAREN.Core.Compatibility.NGUIColors.COLOR_TECH);
                    break;
                case Style.DamageMagic:
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(string.Format("{0} {1}", input, MAGIC_TYPE), global::RENSAREN.Core.Compatibility.NGUIColors.COLOR_MAGIC);
                    break;
                case Style.DamagePhysical:
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(input, global::RENSAREN.Core.Compatibility.NGUIColors.COLOR_PHYSICAL);
                    break;
                case Style.Header:
                    // Colors the text first, then wraps the colored text in bold markup.
                    output = global::RENSAREN.Core.Compatibility.NGUIStyle.SetStyle(global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(input, global::RENSAREN.Core.Compatibility.NGUIColors.COLOR_SPECIAL), global::RENSAREN.Core.Compatibility.NGUIStyle.Style.BOLD);
                    break;
                case Style.Heal:
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(input, "[05EBEB]");
                    break;
                case Style.Info:
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(input, "[FF6C12]");
                    break;
                case Style.Special:
                    output = global::RENSAREN.Core.Compatibility.NGUIColors.SetNGUIColor(input, global::RENSAREN.Core.Compatibility.NGUIColors.COLOR_SPECIAL);
                    break;

                case Style.Ammo:
                    // Counts below 1 hide the line, and counts above 20 become the literal "xxx":
                    // "Ammo: 0" gives empty, "Ammo: 25" gives "xxx", and "Ammo: 5" stays as it is.
                    // Text whose last token is not a number passes through.
                    if (canParse) {
                        if (parseResult < 1) {
                            output = string.Empty;
                        }
                        else if (parseResult > 20) {
                            output = "xxx";
                        }
                    }
                    break;
                case Style.Cooldown:
                    // A cooldown of 0 or less hides the line; any other text is kept unstyled.
                    if (canParse) {
                        if (parseResult < 1) {
                            output = string.Empty;
                        }
                    }
                    break;

                case Style.Skip:
                    output = string.Empty;
                    break;
            }

            return output;
        }

        /// <summary>
        /// Unlisted formats return the input unchanged; the three text formats keep empty input
        /// empty, so blanked fragments gain no stray bullet or newline.
        /// </summary>
        public static string ApplyFormat(string input, Format style) {
            string output = input;

            switch (style) {
                case Format.Break:
                    // Break discards the input entirely and emits a single newline.
                    output = string.Format("{0}", Environment.NewLine);
                    break;
                case Format.Bulletpoint:
                    output = (output == string.Empty ? string.Empty : string.Format("{0}{1}{2}", BULLETPOINT, input, Environment.NewLine));
                    break;
                case Format.Flavortext:
                    // Two newlines leave a blank line after flavor text.
                    output = (output == string.Empty ? string.Empty : string.Format("{0}{1}{2}", input, Environment.NewLine, Environment.NewLine));
                    break;
                case Format.Line:
                    output = (output == string.Empty ? string.Empty : string.Format("{0}{1}", input, Environment.NewLine));
                    break;
            }

            return output;
        }

        /// <summary>
        /// Styling runs first so that a fragment blanked by Skip, Ammo or Cooldown is then dropped
        /// by the format step instead of receiving a bullet.
        /// </summary>
        public static string Resolve(string input, Style style, Format format) {
            return ApplyFormat(ApplyStyle(input, style), format);
        }
        #endregion

        #region NESTED
        public enum Style {
            DamageTech,
            DamageMagic,
            DamagePhysical,
            Header,
            Heal,
            Info,
            None,
            Special,
            Skip,
            Ammo,
            Cooldown
        }

        public enum Format {
            Break,
            Line,
            Bulletpoint,
            Flavortext
        }
        #endregion
    }
}
