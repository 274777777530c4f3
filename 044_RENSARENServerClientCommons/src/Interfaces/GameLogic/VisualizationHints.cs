/*
 * Lists the allowed visualization hint strings and checks a given string against that list. Verify
 * accepts only values that appear in All.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public static class VisualizationHints
    {
        public const string Undefined = "Undefined";
        public const string DirectDamage = "DirectDamage";
        public const string IndirectDamage = "IndirectDamage";

        public const string Healing = "Healing";
        /// <summary>
        /// The string value is "ReceiveAether", which differs from the constant's name. Verify and
        /// any stored data compare against the value.
        /// </summary>
        public const string ReceivedAether = "ReceiveAether";
        public const string ConsumeAether = "ConsumeAether";
        public const string ForcedMovement = "ForcedMovement";
        public const string SubsequentForcedMovement = "SubsequentForcedMovement";
        public const string AllEntities = "AllEntities";
        public const string FallingDown = "FallingDown";
        public const string Suicide = "Suicide";

        public const string AetherBolt = "AetherBolt";
        public const string Sacrifice = "Sacrifice";

        public const string Invisible = "Invisible";

        /// <summary>
        /// A new constant must also be added here, or Verify will reject it. Undefined is included,
        /// so it passes verification.
        /// </summary>
        public static readonly IEnumerable<string> All = new List<string>
        {
            Undefined,
            DirectDamage,
            IndirectDamage,
            Healing,
            ReceivedAether,
            ConsumeAether,
            ForcedMovement,
            SubsequentForcedMovement,
            AllEntities,
            FallingDown,
            Suicide,
            AetherBolt,
            Sacrifice,
            Invisible
        };

        public static bool Verify(string hint)
        {
            // Returns true only when the hint matches one of the values in All, so unknown strings
            // are rejected.
            return All.ContainsAotCompatible(hint);
        }
    }
}
