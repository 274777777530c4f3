/*
 * Builds a smoothed fog texture in which each cell covers PixelsPerCell squared texels. Initialize
 * precomputes one 3x3 weight kernel for each texel position inside a cell. A visible cell is
 * painted solid green; a hidden cell's texels blend toward green by the weighted share of visible
 * neighbours. Because every cell's texels read its eight neighbours, UpdateVisibility repaints the
 * whole 3x3 block of cells around the changed one.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using UnityEngine;

    public class FilterKernelFogOfWarGenerator : AFogOfWarGenerator
    {
        #region Nested Types

        private struct Kernel
        {
            #region Fields

            public readonly float P00;

            public readonly float P10;

            public readonly float P20;

            public readonly float P01;

            public readonly float P11;

            public readonly float P21;

            public readonly float P02;

            public readonly float P12;

            public readonly float P22;

            /// <summary>
            /// Count of positive weights, used to normalize the weighted sum. For every kernel
            /// built in Initialize it is at least 1, since the centre weight passed in is 1.
            /// </summary>
            public readonly int Influences;

            #endregion

            #region Constructors

            public Kernel(float p00, float p10, float p20, float p01, float p11, float p21, float p02, float p12, float p22)
            {
                this.P00 = p00;
                this.P10 = p10;
                this.P20 = p20;
                this.P01 = p01;
                this.P11 = p11;
                this.P21 = p21;
                this.P02 = p02;
                this.P12 = p12;
                this.P22 = p22;

                this.Influences = ((this.P00 > 0f) ? 1 : 0) + ((this.P10 > 0f) ? 1 : 0) + ((this.P20 > 0f) ? 1 : 0)
                                + ((this.P01 > 0f) ? 1 : 0) + ((this.P11 > 0f) ? 1 : 0) + ((this.P21 > 0f) ? 1 : 0)
                                + ((this.P02 > 0f) ? 1 : 0) + ((this.P12 > 0f) ? 1 : 0) + ((this.P22 > 0f) ? 1 : 0);
            }

            #endregion
        }

        #endregion

        #region Fields

        private Kernel[] mKernels;

        #endregion

        #region Properties

        public override FilterMode TextureFilterMode
        {
            get { return FilterMode.Bilinear; }
        }

        #endregion

        #region Methods

        public override void Initialize(int gridWidth, int gridHeight, IGameworldInstance gameworldInstance)
        {
            // Uses the value PixelsPerCell already holds, so it must be positive before this call;
            // the protected overload writes it back unchanged.
            this.Initialize(gridWidth, gridHeight, this.PixelsPerCell);

            var offset = this.PixelsPerCell / 2f;

            this.mKernels = new Kernel[this.PixelsPerCell * this.PixelsPerCell];
            for (int px = 0; px < this.PixelsPerCell; px++)
            {
                for (int py = 0; py < this.PixelsPerCell; py++)
                {
                    var index = (py * this.PixelsPerCell) + px;
                    // Texel centre relative to the cell centre, in texels. With 4 pixels per cell
                    // the offset is 2, so px 0 gives -1.5 and px 3 gives 1.5.
                    var CurrentPixelOffset = new Vector2(px + 0.5f - offset, py + 0.5f - offset);

                    // Worked example for 4 pixels per cell, texel (0, 0): the left, lower and
                    // lower-left neighbours each get weight 0.375 and the five others get 0, so
                    // Influences is 4.
                    this.mKernels[index] = new Kernel(
                        this.CalculateInfluence(new Vector2(-1, -1), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(0, -1), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(1, -1), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(-1, 0), CurrentPixelOffset),
                        1f,
                        this.CalculateInfluence(new Vector2(1, 0), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(-1, 1), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(0, 1), CurrentPixelOffset),
                        this.CalculateInfluence(new Vector2(1, 1), CurrentPixelOffset));
                }
            }
        }

        public override void UpdateVisibility(int x, int y, bool isVisible, bool wasOnceSeen)
        {
            base.UpdateVisibility(x, y, isVisible, wasOnceSeen);

            // Neighbouring hidden cells sample this cell through their kernels, so all nine cells
            // are repainted. UpdateTexels skips those off the grid.
            for (int cx = -1; cx <= 1; cx++)
            {
                for (int cy = -1; cy <= 1; cy++)
                {
                    this.UpdateTexels(x + cx, y + cy);
                }
            }
        }



        #endregion

        #region Non-public methods

        private float CalculateInfluence(Vector2 offset, Vector2 current)
        {
            // Measures the distance from the texel to the neighbour's centre and takes the larger
            // axis in cell units; the weight then falls linearly from 1 to 0 at one cell away.
            // Example with 4 pixels: neighbour (-1, -1) and texel (-1.5, -1.5) give dif (-2.5,
            // -2.5), span 0.625 and weight 0.375.
            var dif = offset * this.PixelsPerCell - current;

            var span = (float) Mathf.Max(Mathf.Abs(dif.x), Mathf.Abs(dif.y)) / this.PixelsPerCell;

            if (span <= 1)
            {
                return 1f - span;
            }

            return 0f;
        }

        private void UpdateTexels(int x, int y)
        {
            if (!this.IsOnGrid(x, y)) return;

            for (int px = 0; px < this.PixelsPerCell; px++)
            {
                var globalU = x * this.PixelsPerCell + px;

                for (int py = 0; py < this.PixelsPerCell; py++)
                {
                    var globalV = y * this.PixelsPerCell + py;

                    Color color;
                    if (this.VisibleAtIndex(x, y))
                    {
                        color = Color.green;
                    }
                    else
                    {
                        // Uses the same py * PixelsPerCell + px layout as Initialize.
                        var kernelIndex = py * this.PixelsPerCell + px;
                        var kernel = this.mKernels[kernelIndex];

                        // The centre term is always 0 here because the cell is hidden. For texel
                        // (0, 0) at 4 pixels the sum tops out at 3 * 0.375 = 1.125, about 0.28
                        // after dividing by 4. Color.Lerp clamps its factor to 0..1.
                        var influence = 
                              this.Get(x - 1, y - 1) * kernel.P00 
                            + this.Get(x - 0, y - 1) * kernel.P10 
                            + this.Get(x + 1, y - 1) * kernel.P20 
                            + this.Get(x - 1, y) * kernel.P01 
                            + this.Get(x, y) * kernel.P11 
                            + this.Get(x + 1, y) * kernel.P21 
                            + this.Get(x - 1, y + 1) * kernel.P02 
                            + this.Get(x - 0, y + 1) * kernel.P12 
                            + this.Get(x + 1, y + 1) * kernel.P22;

                        //normalize influence
                        influence /= kernel.Influences;

                        //smooth influence (the higher the influence, the greener the color)
                        color = Color.Lerp(Color.blue, Color.green, influence);
                    }

                    this.SetColor(globalU, globalV, color);
                }
            }
        }

        private float Get(int x, int y)
        {
            if (!this.IsOnGrid(x, y))
            {
                // Cells beyond the grid count as hidden, which pulls border texels toward blue.
                return 0f;
            }

            return this.VisibleAtIndex(x, y) ? 1 : 0;
        }

        #endregion
    }
}
