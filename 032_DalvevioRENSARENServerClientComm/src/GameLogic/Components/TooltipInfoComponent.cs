/*
 * Stores numbers for an entity's tooltip under fixed keys and renders each as text. Update copies
 * values from the tooltip parameters. The first Set for a key fixes its scale, rounding, prefix
 * and postfix, and later calls only replace the number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class TooltipInfoValue
    {
        private readonly bool mConvertToInt;

        private readonly string mPostfix;
        private readonly string mPrefix;
        private readonly float mScale;
        private float mValue;

        public float Value
        {
            get
            {
                return mValue;
            }
        }

        /// <summary>
        /// mScale must be assigned before SetValue, which multiplies by it; otherwise the stored
        /// value would be scaled by 0.
        /// </summary>
        public TooltipInfoValue(float value, float scale, bool convertToInt, string postfix, string prefix)
        {
            mScale = scale;
            SetValue(value);
            mPostfix = postfix;
            mPrefix = prefix;
            mConvertToInt = convertToInt;
        }

        public void SetValue(float value)
        {
            mValue = value * mScale;
        }

        public override string ToString()
        {
            // Rounding is half away from zero, so 12.5 prints as 13 and -12.5 as -13. Without
            // convertToInt the float is printed unrounded in invariant culture.
            int valueAsInteger = (int)Math.Round(Value, MidpointRounding.AwayFromZero);
            string output = mConvertToInt ? valueAsInteger.ToString("0.#", CultureInfo.InvariantCulture) : Value.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(mPostfix))
            {
                output += mPostfix;
            }

            // The prefix goes on after the postfix, and each is added only when not null or empty.
            if (!string.IsNullOrEmpty(mPrefix))
            {
                output = mPrefix + output;
            }

            return output;
        }
    }

    public class TooltipInfoComponent : IComponent
    {
        /// <summary>
        /// Throws KeyNotFoundException for a key never set; HasKey checks first.
        /// </summary>
        public string this[string key]
        {
            get
            {
                return mData[key].ToString();
            }
        }
        [IgnoreInSavegame] private readonly Dictionary<string, TooltipInfoValue> mData = new Dictionary<string, TooltipInfoValue>();
        

        [UsedImplicitly]
        public TooltipInfoComponent()
        {
        }

        public bool HasKey(string key)
        {
            return mData.ContainsKey(key);
        }


        public void Update(ITooltipCollectorParameters tooltipParameters)
        {
            Set("MINDAMAGE", tooltipParameters.MinDamage);
            Set("MAXDAMAGE", tooltipParameters.MaxDamage);
            // A chance of 0.125 is stored as 12.5 and shown as 13%.
            Set("MAXCTH", tooltipParameters.MaxChanceForSuccess, 100, true, "%");
            // The negative scale flips the sign, so a modifier of 0.1 is shown as -10%.
            Set("TOHITMODIFIER", tooltipParameters.ToHitModifier, -100f, true, "%");
            Set("AMMO", tooltipParameters.Ammo);
            Set("ENDURANCE", tooltipParameters.Endurance);
            Set("COOLDOWN", tooltipParameters.Cooldown);
            Set("RANGE", tooltipParameters.Range);
            Set("CRITMOD", tooltipParameters.ModifierMaxCtH, 100.0f, true, "%");
            Set("MAXCHARGES", tooltipParameters.MaximumCharges);
        }

        /// <summary>
        /// Scale and formatting take effect only when the key is first added; a later call with
        /// other formatting keeps the original.
        /// </summary>
        private void Set(string key, float value, float scale = 1f, bool convertToInt = true, string postfix = null, string prefix = null)
        {
            if (!HasKey(key))
            {
                mData.Add(key, new TooltipInfoValue(value, scale, convertToInt, postfix, prefix));
                return;
            }
            mData[key].SetValue(value);
        }
    }
}
