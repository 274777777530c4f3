/*
 * Paints each grid cell as a single texel: green when the cell is visible, blue otherwise. It
 * ignores the once-seen flag and the gameworld instance.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using UnityEngine;

    public class BasicFogOfWarGenerator : AFogOfWarGenerator
    {
        #region Fields

        private const int PIXEL_PER_CELL = 1;

        #endregion

        #region Properties

        public override FilterMode TextureFilterMode
        {
            // Point filtering keeps the one-texel cells hard-edged instead of blending
            // neighbouring cells.
            get { return FilterMode.Point; }
        }

        #endregion

        #region Methods

        public override void Initialize(int width, int height, IGameworldInstance gameworldInstance)
        {
            this.Initialize(width, height, PIXEL_PER_CELL);
        }

        public override void UpdateVisibility(int x, int y, bool isVisible, bool wasOnceSeen)
        {
            base.UpdateVisibility(x, y, isVisible, wasOnceSeen);

            var color = this.VisibleAtIndex(x, y) ? Color.green : Color.blue;

            // With PIXEL_PER_CELL at 1, the loops run once and set texel (x, y).
            for (int px = 0; px < PIXEL_PER_CELL; px++)
            {
                for (int py = 0; py < PIXEL_PER_CELL; py++)
                {
                    this.SetColor(x + px, y + py, color);
                }
            }
        }

        #endregion
    }
}
