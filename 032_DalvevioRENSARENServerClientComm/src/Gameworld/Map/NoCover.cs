/*
 * A placeholder ICover for "no cover at all": significance 0, cover id 0 and a CTHPenalty of 0. It
 * is shared through one lazily created instance.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class NoCover : ICover
    {
        private const int SIGNIFICANCE_NO_COVER = 0;
        private const int COVER_ID = 0;
        private static NoCover sInstance;

        public static NoCover Instance
        {
            get { return sInstance ?? (sInstance = new NoCover()); }
        }

        public int Significance
        {
            get { return SIGNIFICANCE_NO_COVER; }
        }

        public int CoverId
        {
            get { return COVER_ID; }
        }

        public float CTHPenalty
        {
            get { return 0.0f; }
        }
    }
}
