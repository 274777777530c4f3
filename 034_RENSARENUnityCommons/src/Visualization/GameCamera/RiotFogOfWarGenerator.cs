/*
 * Paints fog with four texels per cell by treating each cell's 4 x 4 block as the square between
 * four grid corners. The cell's own flag sits at the block's texel (0, 0), the y + 1 neighbour at
 * (0, 3), the x + 1 neighbour at (3, 0) and the diagonal neighbour at (3, 3). The four flags form
 * a 4-bit index into sixteen precomputed texel patterns, so partly visible blocks get corner fades
 * and half blocks instead of hard squares. Before indexing, a flag across a link that blocks line
 * of sight is replaced by the cell's own flag. Initialize must run first: it stores the gameworld
 * instance that the wall checks read and builds the pattern table.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using System.Collections.Generic;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using RENSAREN.Core.Compatibility.Math;
    using UnityEngine;

    public class RiotFogOfWarGenerator : AFogOfWarGenerator
    {
        #region Nested Types

        internal class CellPattern
        {
            #region Fields

            /// <summary>
            /// Indexed as [px, py]. In the literals in Initialize, each inner brace row is
            /// therefore one px column, running from py 0 to 3.
            /// </summary>
            public Color[,] Pixels;

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Hard-coded here and passed to the protected Initialize, so the public PixelsPerCell
        /// field is overwritten with 4.
        /// </summary>
        private const int PIXEL_PER_CELL = 4;

        private static readonly Color Full = new Color(0f, 1f, 0f);

        /// <summary>
        /// Lies midway between Full (green) and None (blue).
        /// </summary>
        private static readonly Color Half = new Color(0f, 0.5f, 0.5f);

        private static readonly Color None = new Color(0f, 0f, 1f);

        /// <summary>
        /// Sixteen slots, one per PatternIndex value; Initialize fills every slot.
        /// </summary>
        private readonly List<CellPattern> mPatterns = new List<CellPattern>(16);

        private IGameworldInstance mGameworldInstance;

        #endregion

        #region Methods

        public override void UpdateVisibility(int x, int y, bool isVisible, bool wasOnceSeen)
        {
            base.UpdateVisibility(x, y, isVisible, wasOnceSeen);

            //check neighbours because activating a pixel in here can have influence to its neighbour (it changes to from one index of the pattern to another)
            var leftx = Mathf.Max(x - 1, 0);
            // Only the blocks that use (x, y) as a corner change: the cell itself and those at x -
            // 1 and y - 1. Example: x 0, y 5 repaints (0, 4) and (0, 5); the clamp at 0 keeps
            // indices from going negative.
            var rightx = x;
            var downy = Mathf.Max(y - 1, 0);
            var upy = y;

            for (int cx = leftx; cx <= rightx; cx++)
            {
                for (int cy = downy; cy <= upy; cy++)
                {
                    this.ApplyPattern(cx, cy);
                }
            }
        }

        #endregion

        #region Non-public methods

        private void ApplyPattern(int x, int y)
        {
            //calculate pattern index
            var patternIndex = this.PatternIndexForCoordinate(x, y);

            //get cell by pattern index
            var pattern = this.mPatterns[patternIndex];
            // Texels run from x * 4 + px and y * 4 + py, so block (2, 1) covers u 8 to 11 and v 4
            // to 7.
            for (int px = 0; px < PIXEL_PER_CELL; px++)
            {
                for (int py = 0; py < PIXEL_PER_CELL; py++)
                {
                    //apply pattern
                    this.SetColor(x * PIXEL_PER_CELL + px, y * PIXEL_PER_CELL + py, pattern.Pixels[px, py]);
                }
            }
        }

        /// <summary>
        /// Gathers the four corner flags for the block at (x, y). It substitutes the cell's own
        /// flag for corners that are off the grid or behind a blocking link, then packs the flags
        /// with PatternIndex in the order current, up, right, diagonal.
        /// </summary>
        private int PatternIndexForCoordinate(int x, int y)
        {
            //bounds check
            var isLeftOfMostRightCell = x < this.GridWidth - 1; 
            // At the last column or row, the missing neighbours copy a flag that is on the grid,
            // so edge blocks never read outside the arrays.
            var isDownOfMostUpperCell = y < this.GridHeight - 1;

            //(current cell)
            var current = this.VisibleAtIndex(x, y);
            //(right neighbour)
            var right = isLeftOfMostRightCell ? this.VisibleAtIndex(x + 1, y) : current;
           //(up neighbour)
            var up = isDownOfMostUpperCell ? this.VisibleAtIndex(x, y + 1) : current;
            //(up right combination is the right neigbour if we are not on the grid, otherwise the up neighbour)
            var upRight = isLeftOfMostRightCell == isDownOfMostUpperCell ? current : isLeftOfMostRightCell ? right : up;
            //(diagonal up right neighbour for the smoothing of the error about not seeing edges)
            var upRightNeighbour = isLeftOfMostRightCell && isDownOfMostUpperCell ? this.VisibleAtIndex(x + 1, y + 1) : upRight;

            //check lines of sight to right and give additional information also about blocking if there is a wall
            var rightOpen = !this.IsOnGrid(x + 1, y) || this.EvaluateCanSeeNeighbor(new IntVector2D(x, y), new IntVector2D(x + 1, y));

            //check lines of sight to up and give additional information also about blocking if there is a wall
            var upOpen = !this.IsOnGrid(x, y + 1) || this.EvaluateCanSeeNeighbor(new IntVector2D(x, y), new IntVector2D(x, y + 1));

            //if we have a wall to the right, the right cell takes the state of the current cell (prevents not seeing edges)
            if (right != current && !rightOpen)
            {
                // Example: the current cell is hidden and the right cell is visible, but the link
                // to x + 1 blocks sight. Right becomes hidden, so no green reaches the block's (3,
                // 0) corner.
                right = current;
            }

            //if we have a wall above, the upper cell takes the state of the current cell (prevents not seeing edges)
            if (up != current && !upOpen)
            {
                up = current;
            }

            //if any of the walls around the upper right cell blocks the view, the upper right cell takes the state of the current cell (prevents not seeing edges).
            if (isLeftOfMostRightCell && isDownOfMostUpperCell)
            {
                // Only reached when the diagonal exists; in the last row or column,
                // upRightNeighbour already copies a side flag or the current flag.
                if (!this.EvaluateCanSeeNeighbor(new IntVector2D(x + 1, y), new IntVector2D(x + 1, y + 1)) || !rightOpen ||
                    !this.EvaluateCanSeeNeighbor(new IntVector2D(x, y + 1), new IntVector2D(x + 1, y + 1)) || !upOpen)
                {
                    upRightNeighbour = current;
                }
            }

            // The argument order maps current to bit 0, up to bit 1, right to bit 2 and the
            // diagonal to bit 3. For example, only current and up visible gives 3, the pattern
            // whose px 0 and 1 columns are Full.
            return PatternIndex(current, up, right, upRightNeighbour);
        }

        /// <summary>
        /// Returns false only when both positions are on the runtime grid and the link's
        /// line-of-sight data reports IsBlocking at the sampled height; pairs that are off the grid
        /// count as open.
        /// </summary>
        private bool EvaluateCanSeeNeighbor(IntVector2D source, IntVector2D target)
        {
            var runtimeGrid = this.mGameworldInstance.RuntimeGrid;

            if (runtimeGrid.IsPositionOnGrid(source) && runtimeGrid.IsPositionOnGrid(target))
            {
                var sourceCell = runtimeGrid[source];
                var targetCell = runtimeGrid[target];
                var targetLink = sourceCell.Links.GetByCellId(targetCell.Id);
                float heightDif = targetCell.Height - sourceCell.Height;
                // Samples at the height midway between the two cells plus 1.5: a source height of
                // 2 and a target height of 4 give a midpoint of 3, sampled at 4.5.
                var middleWorldHeight = sourceCell.Height + heightDif / 2f;
                var middleWorldHeightEq = middleWorldHeight + 1.5f;
                var linkblocking = targetLink.LineOfSightHeightData.Evaluate(middleWorldHeightEq, CellLoSBlockingType.IsNotBlocking);
                if (linkblocking == CellLoSBlockingType.IsBlocking)
                {
                    return false;
                }
            }
            return true;
        }

        public override void Initialize(int gridWidth, int gridHeight, IGameworldInstance gameworldInstance)
        {
            // Stored before any pattern is applied, since every later UpdateVisibility reads the
            // runtime grid through it.
            this.mGameworldInstance = gameworldInstance;

            //initializes texture color array and other needed array
            this.Initialize(gridWidth, gridHeight, PIXEL_PER_CELL);

            // Clearing first keeps the list at 16 entries when Initialize is called a second
            // time.
            this.mPatterns.Clear();
            // Pads the list with nulls up to Capacity (16) so the indexed assignments below can
            // address every slot; all 16 indices are then assigned.
            for (var i = 0; i < this.mPatterns.Capacity; i++)
            {
                this.mPatterns.Add(null);
            }

            this.mPatterns[PatternIndex(false, false, false, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, None, None}, 
                                {None, None, None, None}, 
                                {None, None, None, None}, 
                                {None, None, None, None}
                            }
                };

            // Only the current corner is visible: Full at texel (0, 0), fading through Half at (1,
            // 0) and (0, 1).
            this.mPatterns[PatternIndex(true, false, false, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Half, None, None}, 
                                {Half, None, None, None}, 
                                {None, None, None, None}, 
                                {None, None, None, None}
                            }
                };

            // Only the y + 1 corner is visible: Full at (0, 3).
            this.mPatterns[PatternIndex(false, true, false, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, Half, Full}, 
                                {None, None, None, Half}, 
                                {None, None, None, None}, 
                                {None, None, None, None}
                            }
                };

            this.mPatterns[PatternIndex(true, true, false, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {None, None, None, None}, 
                                {None, None, None, None}
                            }
                };

            // Only the x + 1 corner is visible: Full at (3, 0).
            this.mPatterns[PatternIndex(false, false, true, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, None, None}, 
                                {None, None, None, None}, 
                                {Half, None, None, None}, 
                                {Full, Half, None, None}
                            }
                };

            // Current and right are visible: py 0 and 1 are Full in every column.
            this.mPatterns[PatternIndex(true, false, true, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, None, None}, 
                                {Full, Full, None, None}, 
                                {Full, Full, None, None}, 
                                {Full, Full, None, None}
                            }
                };

            // Only opposite corners, up and right, are visible: two separate corner fades, with
            // the middle left None.
            this.mPatterns[PatternIndex(false, true, true, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, Half, Full}, 
                                {None, None, None, Half}, 
                                {Half, None, None, None}, 
                                {Full, Half, None, None}
                            }
                };

            // Three corners are visible: only the diagonal (3, 3) corner fades to None.
            this.mPatterns[PatternIndex(true, true, true, false)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Half}, 
                                {Full, Full, Half, None}
                            }
                };

            // Only the diagonal corner is visible: Full at (3, 3).
            this.mPatterns[PatternIndex(false, false, false, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, None, None}, 
                                {None, None, None, None}, 
                                {None, None, None, Half}, 
                                {None, None, Half, Full}
                            }
                };

            // Current and diagonal are visible: two corner fades with a hidden band between them.
            this.mPatterns[PatternIndex(true, false, false, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Half, None, None}, 
                                {Half, None, None, None}, 
                                {None, None, None, Half}, 
                                {None, None, Half, Full}
                            }
                };

            // Up and diagonal are visible: py 2 and 3 are Full in every column.
            this.mPatterns[PatternIndex(false, true, false, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, Full, Full}, 
                                {None, None, Full, Full}, 
                                {None, None, Full, Full}, 
                                {None, None, Full, Full}
                            }
                };

            // Every corner except x + 1 is visible: only (3, 0) is None.
            this.mPatterns[PatternIndex(true, true, false, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {Half, Full, Full, Full}, 
                                {None, Half, Full, Full}
                            }
                };

            // Right and diagonal are visible: px columns 2 and 3 are Full.
            this.mPatterns[PatternIndex(false, false, true, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, None, None, None}, 
                                {None, None, None, None}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}
                            }
                };

            // Every corner except y + 1 is visible: only (0, 3) is None.
            this.mPatterns[PatternIndex(true, false, true, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, Half, None}, 
                                {Full, Full, Full, Half}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}
                            }
                };

            // Every corner except the current cell is visible: only (0, 0) is None.
            this.mPatterns[PatternIndex(false, true, true, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {None, Half, Full, Full}, 
                                {Half, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}
                            }
                };

            this.mPatterns[PatternIndex(true, true, true, true)] = new CellPattern
                {
                    Pixels = new[,]
                            {
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}, 
                                {Full, Full, Full, Full}
                            }
                };
        }

        /// <summary>
        /// Packs four flags into 0..15 with the first argument as bit 0; for example,
        /// PatternIndex(true, false, true, false) = 1 | 4 = 5.
        /// </summary>
        public static int PatternIndex(bool p00, bool p10, bool p01, bool p11)
        {
            return (p00 ? 1 : 0) | ((p10 ? 1 : 0) << 1) | ((p01 ? 1 : 0) << 2) | ((p11 ? 1 : 0) << 3);
        }

        #endregion
    }
}
