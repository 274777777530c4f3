using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Attack area sits in front of a base core, not around the attacker, so the attacker's own
    /// position plays no part in the result.
    /// </summary>
    public class ShipTileAttackPattern : IAttackPattern

    {
        /// <summary>
        /// Flag indicating whether the enemy core is used instead of the attacker's own core
        /// </summary>
        public bool EnemyBaseline { get; set; }

        /// <summary>
        /// Returns the positions this attack pattern will cover for the given <paramref name="attacker"/>
        /// On this class it will return the blocked positions of the core,
        /// shifted by one tile in the core's view direction.
        /// </summary>
        /// <param name="attacker">The attacker that uses this attack pattern.</param>
        /// <param name="entitySystem">The gameworld's <see cref="IEntitySystem"/>.</param>
        /// <param name="mapRepresentation">The map representation of the current game world.</param>
        /// <returns>The positions blocked by the core, offset by its view direction normalized to one single step.</returns>
        public ICellPositionSet GetAttackPatternArea
            (
                Agent attacker,
                IEntitySystem entitySystem,
                IMapRepresentation mapRepresentation
            )
        {
            // EnemyBaseline picks which core anchors the area; false uses the attacker's own core.
            var coreAgent = EnemyBaseline ? attacker.GetEnemyCore(entitySystem) : attacker.GetOwnCore(entitySystem);
            var corePositionComponent = entitySystem.GetComponent<IPositionComponent>(coreAgent);
            var viewDirectionNormalized = GetNormalizedViewDirection(corePositionComponent);
            // Each tile the core blocks is shifted one step, so the area has the same size and
            // shape as the core's footprint, just moved in front of it.
            var result =
                corePositionComponent.BlockedGridPositions.Select(p => p + viewDirectionNormalized);
            return new CellPositionSet(result);
        }

        /// <summary>
        /// Clamps each axis of the view direction to -1, 0 or 1, e.g. (3, -2) becomes (1, -1), so a
        /// long direction vector still moves the footprint only one tile per axis.
        /// </summary>
        private static IntVector2D GetNormalizedViewDirection(IPositionComponent corePositionComponent)
        {
            var viewDirection = corePositionComponent.ViewDirection;
            return new IntVector2D(ViewDirectionComponent(viewDirection.X), ViewDirectionComponent(viewDirection.Y));
        }

        /// <summary>
        /// Sign of the value: negative gives -1, zero gives 0, positive gives 1.
        /// </summary>
        private static int ViewDirectionComponent(int original)
        {
            if (original < 0) return -1;
            return original == 0 ? 0 : 1;
        }
    }

    /// <summary>
    /// Serializeable pre calculation object for the <see cref="ShipTileAttackPattern"/>
    /// </summary>
    public class ShipTileAttackPatternPreCalculation
            : AnAttackPatternPreCalculation<ShipTileAttackPattern>
    {

        public ShipTileAttackPatternPreCalculation()
            : base(GameLogicIDs.CombatFormulaIdentifiers.ShipTileAttackPattern)
        {
        }

        /// <summary>
        /// Line of sight is never checked for this pattern, whatever is saved.
        /// </summary>
        protected override bool RequiresLineOfSight
        {
            get { return false; }
        }

        public bool EnemyBaseline
        {
            get { return AttackPattern.EnemyBaseline; }
            set { AttackPattern.EnemyBaseline = value; }
        }

        /// <summary>
        /// FilterNonWalkableTiles and FilterLockedTiles are saved under these keys next to
        /// EnemyBaseline; renaming a key breaks loading of saved settings.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return
                        new Dictionary<string, SerializableMember>
                                {
                                        {"EnemyBaseline", new SerializableMember(this, "EnemyBaseline")},
                                        {
                                            "FilterNonWalkableTiles",
                                            new SerializableMember(this, "FilterNonWalkableTiles")
                                            },
                                        {"FilterLockedTiles", new SerializableMember(this, "FilterLockedTiles")}
                                };
            }
        }
    }
}
