/*
 * Holds a serializable grid of cell view models in row-major order, where index = y * Width + x.
 * Building or resizing the grid creates every cell with neighbour relations from an omni or ortho
 * neighbourhood. A second pass then points each relation at its target cell and id. The Thresholds
 * setter also rebuilds the derived GameObstacleThresholds. CreateSerializableGrid exports the
 * cells into a plain Grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Grid = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Grid;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    [Serializable]
    public class GridViewModel {
        public const int DefaultHeight = 10;
        public const int DefaultWidth = 10;
        public CellViewModel[] Cells;

        public GameObstacleThresholds GameObstacleThresholds;

        public int Width;
        public int Height;
        public NeighbourhoodType NeighbourhoodType;
        /// <summary>
        /// Created from NeighbourhoodType at first use and then kept, so the type must be set
        /// before any cells are built.
        /// </summary>
        private ANeighborhood mNeighbourhood;

        /// <summary>
        /// Not serialized, so it starts empty after deserialization.
        /// </summary>
        [NonSerialized]
        public readonly List<GridSampling.InteractiveObjectHit> InteractiveObjectHits = new List<GridSampling.InteractiveObjectHit>();

        private ObstacleThresholds mThresholds;

        public ObstacleThresholds Thresholds {
            get { return mThresholds; }
            set {
                // Setting through the property keeps GameObstacleThresholds derived from the same
                // values.
                mThresholds = value;
                GameObstacleThresholds = new GameObstacleThresholds( value );
            }
        }

        private ANeighborhood Neighbourhood {
            get {
                if ( mNeighbourhood == null ) {
                    mNeighbourhood = NeighbourhoodType == NeighbourhoodType.OmniGrid
                        ? new OmniNeighborhood()
                        : new OrthoNeighborhood();
                }
                return mNeighbourhood;
            }
        }

        /// <summary>
        /// Leaves Cells null and Thresholds unset; the sized constructor or Resize must fill them.
        /// </summary>
        public GridViewModel() {
        }

        public GridViewModel( int width, int height, NeighbourhoodType neighbourHoodType = NeighbourhoodType.OmniGrid ) : this() {
            Width = width;
            Height = height;
            // Set before CreateCellViewModels because the lazily built Neighbourhood reads it.
            NeighbourhoodType = neighbourHoodType;
            Cells = CreateCellViewModels( width, height );
            Thresholds = new ObstacleThresholds();
        }

        public int CalculateIndex( Vector2 toPosition ) {
            // Components are truncated to int: (3.7, 2.2) on a grid 10 wide gives 2 * 10 + 3 = 23.
            // Callers must pass on-grid positions.
            return (int)toPosition.y * Width + (int)toPosition.x;
        }

        /// <summary>
        /// Applies setFunction to each of from's neighbour links, then to the matching relation on
        /// the neighbour that points back to from, so both directions change together. A neighbour
        /// with no back relation is changed on from's side only.
        /// </summary>
        public void SetBidirectionalLinkInAllDirections( CellViewModel from, Action<CellViewModel,NeighbourRelation> setFunction ) {
            foreach (var neighbourPosition in from.NeighbourLinks.Keys) {
                CellViewModel cellViewModel = Cells[CalculateIndex( neighbourPosition.Position )];

                setFunction( from, neighbourPosition );

                // also link in opposite direction:
                NeighbourRelation cellNeighbourLink = cellViewModel.NeighbourRelations.FirstOrDefault( p => p.Position == from.Position );
                if ( cellNeighbourLink != null ) {
                    setFunction( cellViewModel, cellNeighbourLink );
                }
            }
        }

        public static GridViewModel CreateDefault(NeighbourhoodType neighbourhoodType ) {
            return new GridViewModel( DefaultWidth, DefaultHeight, neighbourhoodType );
        }

        private CellViewModel[] CreateCellViewModels(int width, int height)
        {
            // CalculateIndex reads the Width field, so Width must already equal width; the
            // constructor and Resize set it first.
            CellViewModel[] cellViewModels = new CellViewModel[ width * height ];
            for ( int y = 0; y < height; y++ ) {
                for ( int x = 0; x < width; x++ ) {
                    Vector2 position = new Vector2( x, y );
                    int index = CalculateIndex( position );
                    cellViewModels[ index ] = CreateCellViewModel( position, index );
                }
            }
           
            // Linking runs only after every cell exists, because a relation can point at a cell
            // created later in the loop.
            LinkCellViewModels( cellViewModels );
            return cellViewModels;
        }

        private CellViewModel CreateCellViewModel( Vector2 position, int id )
        {
            CellViewModel cell = new CellViewModel {
                Position = position,
                NeighbourRelations = Neighbourhood.GetNeighbours( this, position ),
                Id = id,
                Grid = this,
            };

            foreach (var neighbourRelation in cell.NeighbourRelations)
            {
                // Gives each relation a back-reference to the cell that owns it.
                neighbourRelation.FromCell = cell;   
            }
            return cell;
        }

        private void LinkCellViewModels( CellViewModel[] cellViewModels ) {
            foreach (CellViewModel cell in cellViewModels) {
                foreach (NeighbourRelation neighbourRelation in cell.NeighbourRelations) {
                    // The target index comes from the relation's position, which relies on the
                    // neighbourhood returning only on-grid positions.
                    int neighbourId = CalculateIndex( neighbourRelation.Position );
                    neighbourRelation.Cell = cellViewModels[neighbourId];
                    neighbourRelation.CellId = neighbourId;
                }
            }
        }

        public void Resize( int newWidth, int newHeight )
        {
            Width = newWidth;
            Height = newHeight;
            // Every cell is recreated, so all per-cell data is lost.
            Cells = CreateCellViewModels( newWidth, newHeight );
        }

        public bool IsPositionOnGrid( IntVector2D position ) {
            // Bounds are half-open: X runs from 0 to Width - 1, and Y from 0 to Height - 1.
            return 0 <= position.X && position.X < Width && 0 <= position.Y && position.Y < Height;
        }

        public Grid CreateSerializableGrid()
        {
            // The exported grid uses a cell length of 1 and no thresholds, and each cell is
            // serialized with its array index.
            return new Grid {
                Width = Width,
                Height = Height,
                CellLength = 1,
                Cells = Cells.Select( ( cellViewModel, index ) => cellViewModel.CreateSerializableCell( index ) ).ToArray(),
                Thresholds = null,
            };
        }

        public void SetThresholds( float jumpObstacleMin, float jumpObstacleMax, float climbDownMin, float climbDownMax, float climbUpMin, float climbUpMax ) {
            // Assigning a whole new object through the property also refreshes
            // GameObstacleThresholds.
            Thresholds = new ObstacleThresholds {
                ClimbDownMax = climbDownMax,
                ClimbDownMin = climbDownMin,
                ClimbUpMax = climbUpMax,
                ClimbUpMin = climbUpMin,
                JumpObstacleMin = jumpObstacleMin,
                JumpObstacleMax = jumpObstacleMax,
            };
        }
    }

}
