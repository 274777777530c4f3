/*
 * Describes one directed link from FromCell to Cell. Its properties start as a copy of the static
 * IGameGridLink, and the occupations of each entity are then layered over that copy. Adding an
 * occupation merges it into the current state. Removing an entity rebuilds the state from the base
 * link and merges every remaining occupation again. Every change ends by recomputing WalkableType
 * through RuntimeReachability.IsHeightVincible, so the derived walkability always matches the
 * merged values.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    using System.Collections.Generic;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

    public class RuntimeGridLink : IRuntimeGridLink
    {

        #region private fields

        /// <summary>
        /// Holds one list of occupation links per entity key, which lets RemoveOccupations drop all
        /// of an entity's entries at once.
        /// </summary>
        private readonly Dictionary<Entity, List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink>> mOccupations = new Dictionary<Entity, List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink>>();
        /// <summary>
        /// Holds walkability before the height check; WalkableType is the value derived from it.
        /// </summary>
        private CellWalkableType mInternalWalkableType;

        #endregion

        public RuntimeGridLink(IRuntimeGridCell cell, IRuntimeGridCell fromCell, IGameGridLink link)
        {
            this.Cell = cell;
            this.FromCell = fromCell;
            this.GameGridLink = link;

            // SetFrom ends in CalcWalkability, which reads the heights and thresholds of both
            // cells, so Cell and FromCell must already be usable here.
            this.SetFrom(link);
        }

        #region public methods

        public void AddOccupation(Entity entity, Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink occupationLink)
        {
            List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink> links;
            if (!this.mOccupations.TryGetValue(entity, out links))
            {
                links = new List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink>();
                this.mOccupations.Add(entity, links);
            }

            links.Add(occupationLink);
            // Merging adds to the current state without a rebuild; only removal needs the full
            // recalculation.
            this.MergeOccupation(occupationLink);

            this.UpdateWalkablility();
        }

        public void RemoveOccupations(Entity entity)
        {
            // The state is rebuilt even if the entity had no entries, because merged values cannot
            // be subtracted.
            this.mOccupations.Remove(entity);
            this.CalculateOccupations();
            this.UpdateWalkablility();
        }

        public float GetHeightWithoutEntityOccupation(Entity entity)
        {
            // Takes the maximum of the base height and the occupation heights of all other
            // entities. For example, with base 0, entity A at 2 and entity B at 1.5, excluding A
            // gives 1.5.
            float height = this.GameGridLink.Height;

            foreach (var occupationEntry in this.mOccupations)
            {
                if (occupationEntry.Key != entity)
                {
                    foreach (var occupationLink in occupationEntry.Value)
                    {
                        height = occupationLink.Height > height ? occupationLink.Height : height;
                    }
                }
            }

            return height;
        }

        #endregion

        #region public properties, methods and indexer

        public IRuntimeGridCell Cell { get; private set; }
        public IRuntimeGridCell FromCell { get; private set; }

        public CellWalkableType WalkableType { get; private set; }

        public float Height { get; private set; }
        public float ClosestHeightToFromCellHeight { get; private set; }
        public float ConcealmentHeight { get; private set; }
        public CellConcealmentType ConcealmentType { get; private set; }
        public CellCoverType CoverType { get; private set; }
        public CellCutCornerType CutCornerType { get; private set; }

        public DirectionType Direction
        {
            get { return this.GameGridLink.Direction; }
        }

        public HeightConquerType HeightConquerType { get; private set; }
        public IGameGridLink GameGridLink { get; }
        public IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; } = new HeightData<CellLoSBlockingType>();
        #endregion


        #region private methods

        private void UpdateWalkablility()
        {
            this.WalkableType = this.CalcWalkability();
        }

        private CellWalkableType CalcWalkability()
        {
            return RuntimeReachability.IsHeightVincible(
                this.mInternalWalkableType,
                this.HeightConquerType,
                this.CutCornerType,
                this.Direction,
                this.FromCell.Height,
                this.Cell.Height,
                this.Height,
                this.Cell.GridTresholds.VincibleHeights);
        }

        private void SetFrom(IGameGridLink link)
        {
            this.mInternalWalkableType = link.WalkableType;
            this.ConcealmentType = link.ConcealmentType;
            this.CoverType = link.CoverType;
            this.CutCornerType = link.CutCornerType;
            this.Height = link.Height;
            this.ClosestHeightToFromCellHeight = link.ClosestHeightToFromCellHeight;
            this.ConcealmentHeight = link.ConcealmentHeight;
            // ReplaceWith discards any line-of-sight entries merged earlier, so a rebuild does not
            // pile up duplicates.
            this.LineOfSightHeightData.ReplaceWith(link.LineOfSightHeightData);
            this.HeightConquerType = link.HeightConquer;

            this.UpdateWalkablility();
        }

        private void CalculateOccupations()
        {
            // Resets every property to the base link before the remaining occupations are merged
            // again.
            this.SetFrom(this.GameGridLink);

            foreach (var entry in this.mOccupations.Values)
            {
                foreach (var occupationLink in entry)
                {
                    this.MergeOccupation(occupationLink);
                }
            }
        }

        private void MergeOccupation(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.OccupationLink occupationLink)
        {
            // In each merge the restrictive value wins: NotWalkable, the NotAllowed corner rule, a
            // Ladder, a concealment type of None, Cover, and the larger height and concealment
            // height. ClosestHeightToFromCellHeight is never changed by an occupation.
            if (occupationLink != null)
            {
                this.mInternalWalkableType  = occupationLink.WalkableType == CellWalkableType.NotWalkable ? occupationLink.WalkableType : this.mInternalWalkableType;
                this.CutCornerType = occupationLink.CutCornerType == CellCutCornerType.NotAllowed ? occupationLink.CutCornerType : this.CutCornerType;
                this.HeightConquerType = occupationLink.HeightConquer == HeightConquerType.Ladder ? occupationLink.HeightConquer : this.HeightConquerType;
                foreach (var entry in occupationLink.LineOfSightHeightData)
                {
                    this.LineOfSightHeightData.Add(entry);
                }
                this.ConcealmentType = occupationLink.ConcealmentType == CellConcealmentType.None ? occupationLink.ConcealmentType : this.ConcealmentType;
                this.CoverType = occupationLink.CoverType == CellCoverType.Cover ? occupationLink.CoverType : this.CoverType;
                this.Height = occupationLink.Height > this.Height ? occupationLink.Height : this.Height;
                this.ConcealmentHeight = occupationLink.ConcealmentHeight > this.ConcealmentHeight ? occupationLink.ConcealmentHeight : this.ConcealmentHeight;
            }

        }

        #endregion
    }
}
