/*
 * Layers per-entity changes on top of a static IGameGridCell: each entity can add one occupation
 * tile and any number of interaction tiles. Adding an occupation raises the cell's height to the
 * tallest occupation and passes that tile's link data to the cell's runtime links. Clearing an
 * entity resets the cell from its base cell and merges the remaining occupations again. IsBlocked
 * is cached and refreshed after every change. Movement blocking also depends on the moving
 * entity's team, visibility and detection. The links are built lazily from the grid and serve the
 * per-direction cover, concealment and line-of-sight queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Representation;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    /// <summary>
    /// Holds one entity's contribution to a cell: at most one occupation, since AddOccupation
    /// refuses a second, plus any number of interaction tiles.
    /// </summary>
    public class EntityTileModification
    {
        public OccupationTile Occupation;

        public bool BlocksPosition()
        {
            return Occupation != null && Occupation.BlocksPosition;
        }

        public List<int> GetContextSkills()
        {
            var skillIds = new List<int>();
            // Skills are offered only when the entity also occupies the cell, so an entity with
            // interactions but no occupation yields an empty list.
            if (Occupation != null && Interactions != null)
            {
                skillIds = GetSkills();
            }
            return skillIds.ToList();

        }

        public List<int> GetSkills()
        {
            // The set removes duplicates: interactions offering skills {7} and {7,9} yield 7 and 9
            // once each.
            var skillIds = new HashSet<int>();
            foreach (var interactionTile in Interactions)
            {
                skillIds.AddMany(interactionTile.SkillIds);
            }
            return skillIds.ToList();
        }

        public void Merge()
        {
        }

        public List<InteractionTile> Interactions = new List<InteractionTile>();
    }

    public class RuntimeGridCell : IRuntimeGridCell, IGridCell
    {
        private readonly IRuntimeGrid mGrid;
        private IRuntimeGridLinkCollection mLinks;
        /// <summary>
        /// The source of truth for the entities on this cell. Entities mirrors its keys and is kept
        /// in step by AddOccupation, AddInteraction and Clear.
        /// </summary>
        private readonly Dictionary<Entity, EntityTileModification> mModifications = new Dictionary<Entity, EntityTileModification>();
        public List<Entity> Entities { get; } = new List<Entity>();

        public RuntimeGridCell(IGameGridCell gameGridCell, IRuntimeGrid grid)
        {
            GameGridCell = gameGridCell;
            mGrid = grid;
            GridTresholds = grid.ObstacleThresholds;
            Position = gameGridCell.Position;
            Id = gameGridCell.Id;
            SetFrom(GameGridCell);
        }

        public List<Entity> BlockingEntities
        {
            get
            {
                // Recomputed on each access from the current modifications.
                return mModifications.Where(p => p.Value.BlocksPosition()).SelectKeys().ToList();
            }
        }

        public List<Entity> GetEntitiesWithOccupation()
        {
            return mModifications.Where(p => p.Value.Occupation != null).SelectKeys().ToList();
        }

        public List<Entity> GetEntitiesWithTargetableOccupation()
        {
            return mModifications.Where(p => p.Value.Occupation != null && p.Value.Occupation.Targetable).SelectKeys().ToList();
        }

        public float GetHeightWithoutEntityOccupation(Entity entity)
        {
            // Starts from the base cell height, not the current Height, so the excluded entity's
            // occupation has no effect. With base 1, A at 2 and B at 3, the result without B is 2.
            var heightWithout = GameGridCell.Height;
            

            foreach (var entry in mModifications)
            {
                if (entry.Key == entity)
                {
                    continue;
                }

                if (entry.Value?.Occupation == null)
                {
                    continue;
                }

                heightWithout = Math.Max(heightWithout, entry.Value.Occupation.Height);
            }

            return heightWithout;
        }


        /// <summary>
        /// Also true for entities that contribute only interactions.
        /// </summary>
        public bool HasEntities => mModifications.Count > 0;

        public List<int> InteractionSkills
        {
            get
            {
                // Duplicates are not removed across entities: if two entities both offer skill 5,
                // it appears twice.
                List<int> interactionSkillIds = new List<int>();

                foreach (var entry in mModifications)
                {
                    var skills = entry.Value.GetSkills();
                    interactionSkillIds.AddMany(skills);
                }

                return interactionSkillIds;
            }
        }

        public IntVector2D Position { get; }
        public float Height { get; set; }
        public Vector3D Normal { get; private set; }
        public Dictionary<DirectionType, float> CellHeights { get; private set; }
        public int Id { get; }
        public TailsType AudioEnvironment => GameGridCell.AudioEnvironment;

        public void Clear(Entity entity)
        {
            // Does nothing for an entity with no modification here. The entity is removed first so
            // that CalculateOccupations rebuilds the height from the remaining entities only.
            if (mModifications.Remove(entity))
            {
                Entities.Remove(entity);
                CalculateOccupations();
                foreach (var gridLink in Links.All)
                {
                    gridLink.RemoveOccupations(entity);
                }
                OnModificationsChanged();
            }
        }

        public EntityTileModification GetModification(Entity entity)
        {
            EntityTileModification modification;
            if (mModifications.TryGetValue(entity, out modification))
            {
                return modification;
            }
            return null;
        }

        public void AddOccupation(Entity entity, OccupationTile tile)
        {
            if (entity == null || tile == null)
            {
                return;
            }

            var modification = this.GetModification(entity);
            // An entity with only interactions can still gain an occupation, but an existing
            // occupation is kept and the new one is ignored.
            if (modification != null && modification.Occupation != null)
            {
                Logger.Debug.Info($"RuntimeGridCell[{this.Position}]: Cant add occupation for entity {entity} because there is already one attached");
                return;
            }

            if (modification == null)
            {
                modification = new EntityTileModification();
                mModifications.Add(entity, modification);
                Entities.Add(entity);
            }

            modification.Occupation = tile;
            // Merges the tile into height and links before IsBlocked is recomputed.
            MergeOccupation(tile, entity);
            OnModificationsChanged();
        }
        public IGameObstacleThresholds GridTresholds { get; }
        public IGameGridCell GameGridCell { get; }
        public void AddInteraction(Entity entity, InteractionTile interaction)
        {
            if (entity == null || interaction == null)
            {
                return;
            }

            var modification = this.GetModification(entity);
            if (modification == null)
            {
                modification = new EntityTileModification();
                mModifications.Add(entity, modification);
                Entities.Add(entity);
            }

            // Interactions are appended without any duplicate check.
            modification.Interactions.Add(interaction);
            OnModificationsChanged();
        }

        public ICover GetCover(DirectionType direction)
        {
            if (Links == null)
            {
                Logger.Debug.Info("links is null");
                return NoCover.Instance;
            }

            var link = Links[direction];
            if (link != null)
            {
                var coverType = link.CoverType;
                // Any cover type other than Cover, and any direction without a link, gives no
                // cover.
                switch (coverType)
                {
                    case CellCoverType.NoCover:
                        return NoCover.Instance;
                    case CellCoverType.Cover:
                        return FullCover.Instance;
                }
            }
            return NoCover.Instance;
        }

        public bool IsBlockingLineOfSight(DirectionType direction, EntityHeight entityHeight)
        {
            var link = Links[direction];
            // A direction without a link never blocks sight.
            if (link == null)
            {
                return false;
            }

            return LineOfSightEvaluatorHeight.IsBlockingHead(link.FromCell, link, entityHeight);
        }

        public CellLoSBlockingType GetLosBlockingType(DirectionType direction, Entity entity)
        {
            // Uses the entity's height at its own root position; a null entity counts as zero
            // height.
            var blocking = IsBlockingLineOfSight(direction, Physique.GetEntityHeightAtRoot(entity));
            return blocking ? CellLoSBlockingType.IsBlocking : CellLoSBlockingType.IsNotBlocking;
        }

        public CellConcealmentType GetConcealment(DirectionType direction)
        {
            var link = Links[direction];
            if (link != null)
            {
                return link.ConcealmentType;
            }
            return CellConcealmentType.None;
        }

        public ICellHighlightInfo GetCellHighlightInfo(DirectionType direction, Entity entity)
        {
            return new CellHighlightInfo(GetCover(direction), GetConcealment(direction), GetLosBlockingType(direction, entity));
        }

        public IRuntimeGridLinkCollection Links
        {
            get
            {
                // Built once and cached, so the neighbor cells resolved on first access are kept
                // for the life of this cell.
                if (mLinks == null)
                {
                    var runtimeLinks = GameGridCell.Links
                        .Select(link =>
                        {
                            IntVector2D neighborPosition;
                            var fromCell = mGrid[link.Cell.Position];
                            IRuntimeGridCell toCell = null;
                            // If the grid has no cell at the link's position, both ends stay null.
                            if (fromCell != null)
                            {
                                // The target cell is the neighbor across the link's direction from
                                // the source cell.
                                neighborPosition = OmniNeighborhoodMapping.GetOutsideNeighbor(fromCell.Position, link.Direction);
                                toCell = mGrid[neighborPosition];
                            }

                            return (IRuntimeGridLink)new RuntimeGridLink(fromCell, toCell, link);
                        })
                        .ToList();

                    mLinks = new RuntimeGridLinkCollection(runtimeLinks);
                }

                return mLinks;
            }
        }

        public bool IsBlockedForMovement(Entity sourceEntity, IModificationApplicableCondition modificationCondition = null)
        {
            // Checks run in order: an unblocked cell never blocks, and a null source is always
            // blocked. The source's own blocking occupation blocks, and
            // AlwaysChoosePathAroundEntities blocks when no condition is given. Otherwise only the
            // blockers that pass the condition count, and only if they are always visible, on the
            // source's team, or seen or detected by that team. So a hidden enemy blocker does not
            // block the path.
            if (!IsBlocked)
            {
                return false;
            }

            if (sourceEntity == null || mModifications.Count == 0)
            {
                return true;
            }

            if (IsBlockingPosition(sourceEntity))
            {
                return true;
            }

            DetectionComponent detectionComponent;
            if (sourceEntity.TryGetComponent(out detectionComponent))
            {
                if (detectionComponent.AlwaysChoosePathAroundEntities && modificationCondition == null)
                {
                    return true;
                }
            }

            var sourceTeam = sourceEntity.GetComponent<TeamComponent>();
            foreach (var entityModification in mModifications)
            {
                if (modificationCondition == null
                    || modificationCondition.IsFulfilledBy(entityModification.Key))
                {
                    if (entityModification.Value.BlocksPosition())
                    {
                        var checkedEntity = entityModification.Key;
                        if (checkedEntity.IsAlwaysVisible()
                            || checkedEntity.IsSameTeamAs(sourceTeam)
                            || checkedEntity.IsInFieldOfViewOrDetectionOf(sourceTeam))
                        {
                            return true;
                        }

                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Changed only by OnModificationsChanged, so it reflects the last add or clear.
        /// </summary>
        public bool IsBlocked { get; private set; }

        /// <summary>
        /// Maps each skill id to the occupying entities that offer it. If A offers 3 and 4 and B
        /// offers 4, the result is {3:{A}, 4:{A,B}}.
        /// </summary>
        public Dictionary<int, HashSet<Entity>> GetContextSkills()
        {
            var entities = GetEntitiesWithOccupation();
            var skillsEntityMapping = new Dictionary<int, HashSet<Entity>>();
            foreach (var entity in entities)
            {
                var modification = GetModification(entity);
                var skillIds = modification.GetContextSkills();
                foreach (var id in skillIds)
                {
                    if (skillsEntityMapping.ContainsKey(id))
                    {
                        skillsEntityMapping[id].Add(entity);
                    }
                    else
                    {
                        var entitiesForId = new HashSet<Entity> { entity };
                        skillsEntityMapping.Add(id, entitiesForId);
                    }
                }
            }
            return skillsEntityMapping;
        }

        private void OnModificationsChanged()
        {
            IsBlocked = mModifications.Any(p => p.Value.BlocksPosition());
        }

        private void SetFrom(IGameGridCell cell)
        {
            Height = cell.Height;
            Normal = cell.Normal;
            CellHeights = cell.CellHeights;
        }

        private void CalculateOccupations()
        {
            // Resets height, normal and corner heights to the base cell first, so that after
            // re-merging, Height is the highest of the base and the remaining occupations.
            SetFrom(GameGridCell);

            foreach (var entity in mModifications.Keys)
            {
                var modification = mModifications[entity];
                MergeOccupation(modification.Occupation, entity);
            }
        }
        private void MergeOccupation(OccupationTile tile, Entity entity)
        {
            if (tile != null)
            {
                // Height only ever rises: with base 1.0, a tile of 2.5 gives 2.5, while a tile of
                // 0.5 leaves 1.0.
                Height = tile.Height > Height ? tile.Height : Height;
                foreach (var link in tile.Links)
                {
                    var linkDirection = link.Direction;
                    var linkObj = Links[linkDirection];
                    // Tile links in directions with no runtime link are skipped.
                    if (linkObj != null)
                    {
                        Links[linkDirection].AddOccupation(entity, link);
                    }
                }
            }
        }

        /// <summary>
        /// True only when this entity itself holds a blocking occupation on this cell.
        /// </summary>
        private bool IsBlockingPosition(Entity entity)
        {
            EntityTileModification modification;
            return mModifications.TryGetValue(entity, out modification) && modification.BlocksPosition();
        }
    }
}
