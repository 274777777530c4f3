/*
 * Configures a melee attack pattern for precalculation and serializes only the two tile-filter
 * settings.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class MeleeAttackPatternPreCalculation : AnAttackPatternPreCalculation<MeleeAttackPattern>
	{
		public MeleeAttackPatternPreCalculation()
			: base(GameLogicIDs.CombatFormulaIdentifiers.MeleeAttackPattern)
		{
		}

		/// <summary>
		/// Melee never requests a line-of-sight check, whatever is configured.
		/// </summary>
		protected override bool RequiresLineOfSight
		{
			get { return false; }
		}

		/// <summary>
		/// Unlike the ranged patterns, no Range entry appears here, so range is not configurable
		/// through serialization. The keys are bound by name to members this class does not
		/// declare.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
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
	}
}
