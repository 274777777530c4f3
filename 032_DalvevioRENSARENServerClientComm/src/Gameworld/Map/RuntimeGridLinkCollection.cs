/*
 * Indexes a cell's outgoing links both by direction and by target cell id. The list passed in is
 * kept as All, and the two dictionaries are built once from it in the constructor.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

    public class RuntimeGridLinkCollection : IRuntimeGridLinkCollection
    {
        #region private fileds

        private readonly Dictionary<DirectionType, IRuntimeGridLink> mDirectionLookup;
        private readonly Dictionary<int, IRuntimeGridLink> mCellLookup;

        #endregion

        public RuntimeGridLinkCollection(List<IRuntimeGridLink> links)
        {
            this.All = links;
            // ToDictionary throws on duplicate keys, so the list may hold at most one link per
            // direction and one per target cell id. Links added to All later are not found by
            // either lookup.
            this.mDirectionLookup = links.ToDictionary(l => l.Direction, DirectionTypeEqualityComparer.Instance);
            this.mCellLookup = links.ToDictionary(l => l.Cell.Id, IntEqualityComparer.Instance);
        }


        #region public methods

        public IRuntimeGridLink GetByDirection(DirectionType direction)
        {
            IRuntimeGridLink link;
            // A missing key leaves link at null, so both lookups return null rather than throwing.
            this.mDirectionLookup.TryGetValue(direction, out link);
            return link;
        }

        public IRuntimeGridLink GetByCellId(int cellId)
        {
            IRuntimeGridLink link;
            this.mCellLookup.TryGetValue(cellId, out link);
            return link;
        }

        #endregion

        #region public properties, methods and indexer

        public List<IRuntimeGridLink> All { get; private set; }

        public int Length
        {
            get { return this.All.Count; }
        }

        public IRuntimeGridLink this[DirectionType direction]
        {
            get { return this.GetByDirection(direction); }
        }

        public IRuntimeGridLink this[int index]
        {
            // This indexer takes a position in All, not a cell id; use GetByCellId for ids. An
            // index outside the list throws.
            get { return this.All[index]; }
        }

        #endregion
    }
}
