/*
 * Configures an orthogonal attack pattern for precalculation. Its range and attacker-exclusion
 * settings are stored on the wrapped pattern, while the line-of-sight flag is stored here.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class OrthogonalAttackPatternPreCalculation : AnAttackPatternPreCalculation<OrthogonalAttackPattern>
	{
		public OrthogonalAttackPatternPreCalculation()
			: base(GameLogicIDs.CombatFormulaIdentifiers.OrthogonalAttackPattern)
		{
		}

		/// <summary>
		/// Reads and writes the wrapped pattern's range directly, with no copy kept in this object.
		/// </summary>
		public int Range
		{
			get { return AttackPattern.Range; }
			set { AttackPattern.Range = value; }
		}

		/// <summary>
		/// The property name differs from the pattern's field, ExcludeAttacker. The serialized key
		/// follows this property's name.
		/// </summary>
		public bool ExcludesAttacker
		{
			get { return AttackPattern.ExcludeAttacker; }
			set { AttackPattern.ExcludeAttacker = value; }
		}

		public bool LineOfSightRequired { get; set; }

		/// <summary>
		/// Each key has to equal its property name for the SerializableMember binding to work.
		/// ExcludesAttacker is the entry that distinguishes this pattern from the diamond one.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
					{"Range", new SerializableMember(this, "Range")},
					{
						"LineOfSightRequired",
						new SerializableMember(this, "LineOfSightRequired")
					},
					{
						"ExcludesAttacker",
						new SerializableMember(this, "ExcludesAttacker")
					},
					{
						"FilterNonWalkableTiles",
						new SerializableMember(this, "FilterNonWalkableTiles")
					},
					{
						"FilterLockedTiles",
						new SerializableMember(this, "FilterLockedTiles")
					}
				};
			}
		}

		/// <summary>
		/// Returns the serialized flag, so the base performs line-of-sight checks only when this is
		/// set.
		/// </summary>
		protected override bool RequiresLineOfSight
		{
			get { return LineOfSightRequired; }
		}
	}
}
