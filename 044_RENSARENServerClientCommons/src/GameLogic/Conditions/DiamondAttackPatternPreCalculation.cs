/*
 * Configures a diamond attack pattern for precalculation and exposes its range and line-of-sight
 * flag as serializable members.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class DiamondAttackPatternPreCalculation : AnAttackPatternPreCalculation<DiamondAttackPattern>
	{
		public DiamondAttackPatternPreCalculation()
			: base(GameLogicIDs.CombatFormulaIdentifiers.DiamondAttackPattern)
		{
		}

		/// <summary>
		/// Passes straight through to the wrapped pattern, so the value is stored in AttackPattern
		/// rather than in this object.
		/// </summary>
		public int Range
		{
			get { return AttackPattern.Range; }
			set { AttackPattern.Range = value; }
		}

		public bool LineOfSightRequired { get; set; }

		/// <summary>
		/// Each key must match a property name, because SerializableMember binds by that string.
		/// Renaming a property without changing its entry breaks serialization. The two filter
		/// entries refer to members this class does not declare.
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
		/// Lets the serialized flag decide whether the base checks line of sight.
		/// </summary>
		protected override bool RequiresLineOfSight
		{
			get { return LineOfSightRequired; }
		}
	}
}
