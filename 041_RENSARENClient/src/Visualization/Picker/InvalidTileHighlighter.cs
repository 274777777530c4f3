using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker
{
    public class InvalidTileHighlighter : PrefabTileHighlighter
    {
        public InvalidTileHighlighter(TileHighlighterSetup tileHighlighterSetup, IPrefabFactory prefabFactory, IGridCoordinateMapper coordinateMapper, ICameraWrapper cameraWrapper) : base(tileHighlighterSetup, prefabFactory, coordinateMapper, cameraWrapper)
        {
        }

        /// <summary>
        /// Says whether a tile gets the invalid marker for the active entity's current skill or
        /// movement.
        /// </summary>
        public override bool IsHighlightingRequired(IntVector2D tileCoordinate, IActiveEntity activeEntity)
        {
            // A successful area hit is never marked invalid, whatever the skill type.
            if (AoESkillWasSuccessful(tileCoordinate, activeEntity))
            {
                return false;
            }
            if (activeEntity.ActiveSkill.IsAoESkill || activeEntity.ActiveSkill.IsPositionSkill)
            {
                return true;
            }
            /*In the single target skill case we only care about the highlighting, when a player is hovering over a cell.
             * The skill range is already covered by the MovementRangeFieldHighlighter.*/
            if (activeEntity.ActiveSkill.IsSingleTargetSkill)
            {
                return false;
            }

            /*Movement has to be highlighted, when the move location is not part of the effective movement range.*/
            return !activeEntity.ReachableRanges.EffectiveMovementRange.Contains(tileCoordinate);
        }
    }
}
