/*
 * Spawn restriction that pairs a single grid cell with a failure message, using a negative cell to
 * mean no restriction.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Used by scripted characters to allow/prevent spawning on particular cells
    /// </summary>
    public class ScriptedCharacterSpawnRestriction
    {
        /// <summary>
        /// Shared instance with cell (-1,-1), so IsSet is false; its setters are public, so
        /// changing it changes it for every user.
        /// </summary>
        public static readonly ScriptedCharacterSpawnRestriction NoRestriction = new ScriptedCharacterSpawnRestriction(new IntVector2D(-1, -1), "");

        public IntVector2D RestrictedCell { get; set; }
        public string FailMessage { get; set; }

        public bool IsSet
        {
            // Both coordinates must be non-negative: (3,-1) or (-1,0) count as unset, (0,0) counts
            // as set.
            get { return RestrictedCell.X >= 0 && RestrictedCell.Y >= 0; }
        }

        public ScriptedCharacterSpawnRestriction(IntVector2D restrictedCell, string failMessage)
        {
            RestrictedCell = restrictedCell;
            FailMessage = failMessage;
        }
    }
}
