/*
 * Supplies delegates that format values as display strings. Aether values are shown through their
 * CurrentAether, ints use the invariant culture so the output does not depend on the user's
 * locale, and any T uses its own ToString.
 */
using System;
using System.Globalization;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class Converter
    {
        public static Func<AetherValue, string> CurrentAetherToString
        {
            get { return v => v.CurrentAether.ToString(CultureInfo.InvariantCulture); }
        }
    }

    public static class Converter<T>
    {
        public static Func<T, string> ToString
        {
            // Calls ToString on the value directly, so a null reference argument throws.
            get { return v => v.ToString(); }
        }
    }

    public static class Number
    {
        public static Func<int, string> ToString
        {
            get { return v => v.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
