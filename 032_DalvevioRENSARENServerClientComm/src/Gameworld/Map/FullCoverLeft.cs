/*
 * Full cover with cover id 4. It inherits significance 10 and penalty 0.5 from FullCover.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class FullCoverLeft : FullCover
    {
        private const int COVER_ID_FULL_COVER_LEFT = 4;

        #region Overrides of FullCover

        public override int CoverId => COVER_ID_FULL_COVER_LEFT;

        private static FullCoverLeft sInstance;

        /// <summary>
        /// The new keyword hides the base property, so FullCover.Instance and
        /// FullCoverLeft.Instance return separate objects.
        /// </summary>
        public static new FullCoverLeft Instance
        {
            get
            {
                return sInstance ?? (sInstance = new FullCoverLeft());
            }
        }
        #endregion
    }
}
