/*
 * Full cover has significance 10, a chance-to-hit penalty of 0.5 and cover id 2. One shared
 * instance is created on first access.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class FullCover : ICover
    {
        private const int SIGNIFICANCE_FULL_COVER = 10;
        private const int COVER_ID_FULL_COVER_CENTER = 2;

        public FullCover()
        {
        }

        #region Implementation of ICover

        public int Significance => SIGNIFICANCE_FULL_COVER;

        /// <summary>
        /// CoverId is virtual, so the left and right variants change only the id and inherit
        /// significance and penalty.
        /// </summary>
        public virtual int CoverId => COVER_ID_FULL_COVER_CENTER;

        public float CTHPenalty => 0.5f;

        private static FullCover sInstance;

        public static FullCover Instance
        {
            get
            {
                return sInstance ?? (sInstance = new FullCover());
            }
        }
        #endregion
    }
}
