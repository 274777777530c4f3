/*
 * Runtime state of one grid cell on top of IGridCell: blocking state, its links to neighbours,
 * height, normal, per-direction heights, thresholds, the underlying game cell, interaction skills,
 * and present and blocking entities. Direction-specific queries cover line-of-sight blocking,
 * cover, concealment and highlight info. Each of these takes a DirectionType, so one cell can
 * answer differently per side. Interaction and occupation tiles are added per entity, and Clear,
 * GetModification and the height query also take an entity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Visualization.Picker;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IRuntimeGridCell : IGridCell
    {
        bool IsBlocked { get; }

        IRuntimeGridLinkCollection Links { get; }

        float Height { get; }

        Vector3D Normal { get; }

        /// <summary>
        /// One height per DirectionType key.
        /// </summary>
        Dictionary<DirectionType, float> CellHeights { get; }

        IGameObstacleThresholds GridTresholds { get; }

        IGameGridCell GameGridCell { get; }

        List<int> InteractionSkills { get; }

        List<Entity> Entities { get; }

        List<Entity> BlockingEntities { get; }

        bool HasEntities { get; }

        TailsType AudioEnvironment { get; }

        /// <summary>
        /// The answer depends on both the side of the cell and the viewer's EntityHeight.
        /// </summary>
        bool IsBlockingLineOfSight(DirectionType direction, EntityHeight entityHeight);

        /// <summary>
        /// When modificationCondition is omitted it is null.
        /// </summary>
        bool IsBlockedForMovement(Entity sourceEntity, IModificationApplicableCondition modificationCondition = null);

        ICover GetCover(DirectionType direction);

        CellLoSBlockingType GetLosBlockingType(DirectionType direction, Entity entity);

        ICellHighlightInfo GetCellHighlightInfo(DirectionType direction, Entity entity);

        CellConcealmentType GetConcealment(DirectionType direction);

        void AddInteraction(Entity entity, InteractionTile interaction);

        void AddOccupation(Entity entity, OccupationTile tile);

        void Clear(Entity entity);

        EntityTileModification GetModification(Entity entity);

        List<Entity> GetEntitiesWithOccupation();

        /// <summary>
        /// Maps integer keys to sets of entities; because the values are HashSets, an entity
        /// appears at most once per key.
        /// </summary>
        Dictionary<int, HashSet<Entity>> GetContextSkills();

        List<Entity> GetEntitiesWithTargetableOccupation();

        /// <summary>
        /// Takes an entity so that the height can be asked for without that entity's occupation.
        /// </summary>
        float GetHeightWithoutEntityOccupation(Entity entity);
    }
}
