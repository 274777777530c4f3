/*
 * Provides the shared base for fog-of-war texture builders. It keeps two per-cell flag grids, one
 * for currently visible and one for once seen, plus a flat color array sized grid size times
 * pixels per cell on each axis. A subclass's public Initialize must call the protected Initialize
 * overload first, because every other member reads the arrays and sizes it allocates. After that,
 * UpdateVisibility stores the flags and subclasses repaint texels through SetColor. The rendering
 * component calls UpdateTiles and then copies TextureColors into its texture.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using UnityEngine;

    public abstract class AFogOfWarGenerator : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Laid out row after row, with texel (u, v) at u + v * TextureWidth. After Initialize its
        /// length is TextureWidth * TextureHeight.
        /// </summary>
        [HideInInspector]
        [System.NonSerialized]
        public Color[] TextureColors;

        protected int GridHeight;

        protected int GridWidth;

        protected int TextureHeight;

        protected int TextureWidth;

        private bool[,] mCellVisibility;

        private bool[,] mCellWasOnceSeen;

        /// <summary>
        /// The protected Initialize overwrites this with the value passed in.
        /// </summary>
        public int PixelsPerCell;

        #endregion

        #region Properties

        public abstract void Initialize(int width, int height, IGameworldInstance gameworldInstance);

        public virtual FilterMode TextureFilterMode
        {
            get { return FilterMode.Bilinear; }
        }

        protected bool VisibleAtIndex(int x, int y)
        {
            return this.mCellVisibility[x, y];
        }

        protected bool WasOnceSeenAtIndex(int x, int y)
        {
            return this.mCellWasOnceSeen[x, y];
        }

        #endregion

        #region Non-public methods

        protected void SetColor(int u, int v, Color color)
        {
            this.TextureColors[this.CalculateIndex(u, v)] = color;
        }

        #endregion

        #region Non-public members

        /// <summary>
        /// Example: with TextureWidth 40, texel (3, 2) maps to 3 + 2 * 40 = 83. Bounds are not
        /// checked, so callers pass in-range coordinates.
        /// </summary>
        private int CalculateIndex(int u, int v)
        {
            return u + v * this.TextureWidth;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only stores the flags. Derived overrides call this first and then repaint the texels
        /// that depend on the cell.
        /// </summary>
        public virtual void UpdateVisibility(int x, int y, bool isVisible, bool wasOnceSeen)
        {
            this.mCellVisibility[x, y] = isVisible;
            this.mCellWasOnceSeen[x, y] = wasOnceSeen;
        }

        #endregion

        #region Non-public methods

        protected bool IsOnGrid(int x, int y)
        {
            return (x >= 0) && (x < this.GridWidth) && (y >= 0) && (y < this.GridHeight);
        }

        protected void Initialize(int gridWidth, int gridHeight, int pixelsPerCell)
        {
            this.mCellVisibility = new bool[gridWidth, gridHeight];
            this.mCellWasOnceSeen = new bool[gridWidth, gridHeight];

            this.PixelsPerCell = pixelsPerCell;
            this.GridHeight = gridHeight;
            this.GridWidth = gridWidth;

            this.TextureWidth = gridWidth * pixelsPerCell;
            this.TextureHeight = gridHeight * pixelsPerCell;

            this.TextureColors = new Color[this.TextureWidth * this.TextureHeight];

            // Every texel starts red, so any area a subclass never repaints stays red.
            for (var px = 0; px < this.TextureWidth; px++)
            {
                for (var py = 0; py < this.TextureHeight; py++)
                {
                    this.TextureColors[this.CalculateIndex(px, py)] = Color.red;
                }
            }
        }

        public virtual void UpdateTiles()
        {
            //if we need to do post processing before applying the texture
        }

        #endregion
    }
}
