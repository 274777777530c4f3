/*
 * Models one grid cell as it is built from level colliders and then exported. The Merge methods
 * fold collider reports into the cell: MergeCellHeight and MergeCellLogicParameters update the
 * cell itself, while MergeHeight and MergeLogicParameters forward to the link in a given
 * direction. The NeighbourRelations setter creates one link per neighbour, and the direction
 * lookups resolve against those links. Reset clears merged data before a new pass. IsPathLocked
 * reads the merged state for debug views, and CreateSerializableCell copies it into the
 * serializable Cell.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using RENSAREN.Core.Compatibility.Serialization;
using UnityEngine;


namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class CellViewModel
    {
        // The minimal possible height of a cell.
        private const float INIT_MIN_HEIGHT = -9999f;

        #region Public Fields

        /// <summary>
        /// Nothing in this class reads Position.
        /// </summary>
        public Vector2 Position;
        /// <summary>
        /// Must be set before IsPathLocked is asked for GridViewType.NotWalkable, which reads its
        /// obstacle thresholds.
        /// </summary>
        public GridViewModel Grid;
        public Vector3 Normal;
        /// <summary>
        /// Has no initializer, so it is 0 until Reset sets INIT_MIN_HEIGHT. Before that,
        /// MergeCellHeight ignores heights at or below zero.
        /// </summary>
        public float Height;
        public int Id;

        /// <summary>
        /// True if the highest merged height of this cell is walkable.
        /// </summary>
        public bool HasWalkableHeight;

        /// <summary>
        /// In this class it is only cleared by Reset and reported by IsPathLocked; other code sets
        /// it.
        /// </summary>
        public bool IncoherentWalkabilityCollider;

        /// <summary>
        /// Optional height data of the colliders in this cell that do not transmit fire.
        /// </summary>
        public HeightData<CellLoSBlockingType> LineOfSightData;

        public TailsType AudioEnvironment;

        #endregion

        #region Private Fields

        /// <summary>
        /// Its array order matches the order in which the setter added links to NeighbourLinks.
        /// </summary>
        private NeighbourRelation[] mNeighbourRelations;

        #endregion

        /// <summary>
        /// Starts as Unassigned. MergeCellLogicParameters only writes Walkable or NotWalkable, so a cell no collider reported on keeps this value.
        /// </summary>
        public CellWalkableType Walkability = CellWalkableType.Unassigned;
        /// <summary>
        /// Keyed by relation instance, so lookups by direction scan the keys and take the first
        /// relation whose Direction matches.
        /// </summary>
        public Dictionary<NeighbourRelation, LinkViewModel> NeighbourLinks = new Dictionary<NeighbourRelation, LinkViewModel>();

        /// <summary>
        /// Holds the closest height of walkable colliders for those directions where no neighbour links are present.
        /// </summary>
        public Dictionary<DirectionType, float> AdditionalCellHeights = new Dictionary<DirectionType, float>
        {
            { DirectionType.East, INIT_MIN_HEIGHT },
            { DirectionType.SouthEast, INIT_MIN_HEIGHT },
            { DirectionType.South, INIT_MIN_HEIGHT },
            { DirectionType.SouthWest, INIT_MIN_HEIGHT },
            { DirectionType.West, INIT_MIN_HEIGHT },
            { DirectionType.NorthWest, INIT_MIN_HEIGHT },
            { DirectionType.North, INIT_MIN_HEIGHT },
            { DirectionType.NorthEast, INIT_MIN_HEIGHT }
        };

        public NeighbourRelation[] NeighbourRelations
        {
            get { return mNeighbourRelations; }
            set
            {
                // A new dictionary is built, so every link merged earlier is dropped. A null value
                // throws on value.Length, and a duplicate relation makes Add throw. In both cases
                // the old array is kept while the dictionary is only partly filled.
                NeighbourLinks = new Dictionary<NeighbourRelation, LinkViewModel>();
                for (int n = 0; n < value.Length; n++)
                {
                    // Each link starts from the shared default parameters: walkable, no cover, not
                    // blocking, corner cutting allowed.
                    NeighbourLinks.Add(value[n], new LinkViewModel(sDefaultGridPlaneParameters));
                }
                mNeighbourRelations = value;
            }
        }

        /// <summary>
        /// Restores the initial state of this cell; neighbour relations are kept and their links are reset.
        /// </summary>
        public void Reset()
        {
            HasWalkableHeight = false;
            IncoherentWalkabilityCollider = false;
            Walkability = CellWalkableType.Unassigned;
            LineOfSightData = null;

            // Starts below any real collider height, so the first MergeCellHeight after a reset
            // always wins.
            Height = INIT_MIN_HEIGHT;
            Normal = Vector3.up;

            foreach (LinkViewModel linkViewModel in NeighbourLinks.Values)
            {
                linkViewModel.Reset();
            }

            foreach (DirectionType direction in AdditionalCellHeights.Keys.ToList())
            {
                // Every direction is set to float.MinValue, which still counts as missing under
                // the -9000 test in IsPathLocked.
                AdditionalCellHeights[direction] = float.MinValue;
            }
        }

        /// <summary>
        /// The stored Id field is not used; the serialized Id comes from the argument. Links and
        /// CellHeights follow dictionary enumeration order.
        /// </summary>
        public global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Cell CreateSerializableCell(int cellId)
        {
            return new global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Cell
            {
                Id = cellId,
                Height = Height,
                LineOfSightData = LineOfSightData,
                Normal = new SerializableVector3(Normal.x, Normal.y, Normal.z),
                Links = NeighbourLinks.Select(n => n.Value.CreateSerializableLink(n.Key.CellId, n.Key.Direction)).ToArray(),
                CellHeights = AdditionalCellHeights.Select(n => new DirectionalOffsetCellHeight { Direction = n.Key, Height = n.Value }).ToArray(),
                AudioEnvironment = AudioEnvironment,
                Walkability = Walkability
            };
        }

        private static readonly IGameLogicParameters sDefaultGridPlaneParameters = new GameLogicParameters(
            CellCoverType.NoCover,
            CellWalkableType.Walkable,
            CellLoSBlockingType.IsNotBlocking,
            CellCutCornerType.Allowed,
            CellConcealmentType.Concealment,
            HeightConquerType.Default);

        /// <summary>
        /// Retrieves the logic parameters for the link starting in the direction. 
        /// </summary>
        public IGameLogicParameters GetLogicParameters(DirectionType direction)
        {
            NeighbourRelation neighbourRelation = NeighbourLinks.Keys.FirstOrDefault(p => p.Direction == direction);
            if (neighbourRelation != null)
            {
                return NeighbourLinks[neighbourRelation];
            }
            // With no link in that direction, callers get the shared immutable defaults, so
            // nothing they read can differ per cell.
            return sDefaultGridPlaneParameters;
        }

        public void MergeCellHeight(float height, Vector3 normal, CellWalkableType walkability)
        {
            // Only a strictly higher height replaces the current one. For example, with Height
            // 1.2, a report of 0.8 leaves the height, normal and walkable flag unchanged.
            if (height > Height)
            {
                Height = height;
                Normal = normal;
                // Walkability here comes only from the highest collider; lower walkable colliders
                // do not count.
                HasWalkableHeight = walkability == CellWalkableType.Walkable;
            }
        }

        public void MergeHeight(DirectionType direction, float height, CellWalkableType walkability)
        {
            NeighbourRelation neighbourRelation = NeighbourLinks.Keys.FirstOrDefault(p => p.Direction == direction);
            if (neighbourRelation != null)
            {
                // Passes the cell's current Height, so what the link receives depends on the cell
                // heights merged before this call. A direction with no link is ignored.
                NeighbourLinks[neighbourRelation].MergeHeight(height, Height, walkability);
            }
        }

        /// <summary>
        /// NotWalkable is sticky: once set, a later Walkable never overrides it. Unassigned input
        /// is ignored.
        /// </summary>
        public void MergeCellLogicParameters(IGameLogicParameters parameters)
        {
            switch (parameters.Walkability)
            {
            case CellWalkableType.Walkable:
                if (Walkability != CellWalkableType.NotWalkable)
                {
                    Walkability = CellWalkableType.Walkable;
                }
                break;

            case CellWalkableType.NotWalkable:
                Walkability = CellWalkableType.NotWalkable;
                break;

            case CellWalkableType.Unassigned:
                break;
            }
        }

        public void MergeAdditionalCellHeight(DirectionType direction, float height)
        {
            if (AdditionalCellHeights.ContainsKey(direction))
            { 
                // Rejects heights more than 0.75 away from the cell's own height. With Height 2.0,
                // a report of 2.6 is kept and 2.8 is dropped, so merge the cell height first.
                if (Mathf.Abs(height - Height) > 0.75f)
                {
                    return;
                }

                // Keeps the highest accepted height per direction.
                if (height > AdditionalCellHeights[direction])
                {
                    AdditionalCellHeights[direction] = height;
                }
            }
        }

        public void MergeLogicParameters(IGameLogicParameters parameters, DirectionType direction, float topDownHeight = 0f, float bottomUpHeight = 0f)
        {
            NeighbourRelation neighbourRelation = NeighbourLinks.Keys.FirstOrDefault(p => p.Direction == direction);
            if (neighbourRelation != null)
            {
                // Directions without a link drop the parameters silently.
                NeighbourLinks[neighbourRelation].MergeWith(parameters, topDownHeight, bottomUpHeight);
            }
        }

        public bool IsPathLocked(DirectionType direction, GridViewType type)
        {
            NeighbourRelation neighbour = NeighbourLinks.Keys.FirstOrDefault(p => p.Direction == direction);
            // With no link, the path counts as locked for every view except the two that read
            // cell-level data.
            if (neighbour == null && type != GridViewType.MissingLinkHeightInformation && type != GridViewType.IncoherentWalkabilityCollider)
            {
                return true;
            }
            switch (type)
            {
            case GridViewType.NotWalkable:
                // Blocked when the link, judged against the grid's vincible height thresholds and
                // the heights of both cells, comes out NotWalkable.
                return RuntimeReachability.IsHeightVincible(NeighbourLinks[neighbour].Walkability, NeighbourLinks[neighbour].HeightConquer, NeighbourLinks[neighbour].CutCorner, direction, neighbour.FromCell.Height, neighbour.Cell.Height, NeighbourLinks[neighbour].Height, Grid.GameObstacleThresholds.VincibleHeights) == CellWalkableType.NotWalkable;
            case GridViewType.BlockingLineOfSight:
                // Any existing link counts as locked in this view.
                return true;
            case GridViewType.InCover:
                return NeighbourLinks[neighbour].Cover == CellCoverType.Cover;
            case GridViewType.CutCornerNotAllowed:
                return NeighbourLinks[neighbour].CutCorner == CellCutCornerType.NotAllowed;
            case GridViewType.Concealed:
                // Locked when the link does not provide concealment.
                return !(NeighbourLinks[neighbour].Concealment == CellConcealmentType.Concealment);
            case GridViewType.MissingLinkHeightInformation:
                if (!HasWalkableHeight)
                {
                    // Cells with no walkable top surface never report missing link heights.
                    return false;
                }
                if (neighbour == null)
                {
                    // Without a link, the fallback heights from MergeAdditionalCellHeight are
                    // checked. A value still near INIT_MIN_HEIGHT means no nearby walkable
                    // collider was found.
                    return AdditionalCellHeights[direction] < -9000f;
                }
                return NeighbourLinks[neighbour].ClosestFromCellHeight < -9000f;
            case GridViewType.IncoherentWalkabilityCollider:
                return IncoherentWalkabilityCollider;
            default:
                return false;
            }
        }

        public void AddLineOfSightData(CellLoSBlockingType lineOfSight, float topDownHeight, float bottomUpHeight)
        {
            if (LineOfSightData == null)
            {
                // Created even when the input is non-blocking, so any call leaves a non-null
                // container; only blocking entries are added to it.
                LineOfSightData = new HeightData<CellLoSBlockingType>();
            }
            if (lineOfSight == CellLoSBlockingType.IsBlocking)
            {
                LineOfSightData.Add(lineOfSight, topDownHeight, bottomUpHeight);
            }
        }
    }
}
