/*
 * Serializable settings object for a LaneAttackPattern. Range and Width are read and written
 * straight through to the wrapped AttackPattern, while the line-of-sight flag stays on this object
 * and is reported through RequiresLineOfSight.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class LaneAttackPatternPreCalculation : AnAttackPatternPreCalculation<LaneAttackPattern>
    {
        public LaneAttackPatternPreCalculation()
            : base(GameLogicIDs.CombatFormulaIdentifiers.LaneAttackPattern)
        { }

        /// <summary>
        /// Pass-through, so setting Range changes the wrapped pattern immediately; Width below
        /// works the same way.
        /// </summary>
        public int Range { get { return AttackPattern.Range; } set { AttackPattern.Range = value; } }

        public int Width { get { return AttackPattern.Width; } set { AttackPattern.Width = value; } }

        /// <summary>
        /// Kept on this object rather than on the pattern, and surfaced to the base class only
        /// through RequiresLineOfSight.
        /// </summary>
        public bool LineOfSightRequired { get; set; }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Five JSON keys bound to properties of this object; the two filter properties are
                // not declared in this class.
                return new Dictionary<string, SerializableMember>
                       {
                               {"Range", new SerializableMember(this, "Range")},
                               {"Width", new SerializableMember(this, "Width")},
                               {"LineOfSightRequired", new SerializableMember(this, "LineOfSightRequired")},
                               {
                                   "FilterNonWalkableTiles",
                                   new SerializableMember(this, "FilterNonWalkableTiles")
                                   },
                               {"FilterLockedTiles", new SerializableMember(this, "FilterLockedTiles")}
                       };
            }
        }

        /// <summary>
        /// Returns the serialized flag, so lane patterns check line of sight only when configured
        /// to.
        /// </summary>
        protected override bool RequiresLineOfSight
        {
            get { return LineOfSightRequired; }
        }
    }
}
