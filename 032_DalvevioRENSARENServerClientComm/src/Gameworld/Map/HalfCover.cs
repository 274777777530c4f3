/*
 * Half cover has significance 5, half that of full cover, along with cover id 1 and a
 * chance-to-hit penalty of 0.3. One shared instance is created on first access.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class HalfCover : ICover
    {
        private const int SIGNIFICANCE_HALF_COVER = 5;
        private const int COVER_ID_HALF_COVER = 1;

        public HalfCover()
        {
        }

        #region Implementation of ICover

        public int Significance => SIGNIFICANCE_HALF_COVER;
        public int CoverId => COVER_ID_HALF_COVER;
        public float CTHPenalty => 0.3f;

        private static HalfCover sInstance;

        public static HalfCover Instance
        {
            get
            {
                return sInstance ?? (sInstance = new HalfCover());
            }
        }
        #endregion
    }
}
