/*
 * Full cover with cover id 3. It inherits significance 10 and penalty 0.5 from FullCover.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class FullCoverRight : FullCover
    {
        private const int COVER_ID_FULL_COVER_RIGHT = 3;

        #region Overrides of FullCover

        public override int CoverId => COVER_ID_FULL_COVER_RIGHT;

        private static FullCoverRight sInstance;

        /// <summary>
        /// The new keyword hides the base property, so this returns its own lazily created
        /// instance, separate from FullCover.Instance.
        /// </summary>
        public static new FullCoverRight Instance
        {
            get
            {
                return sInstance ?? (sInstance = new FullCoverRight());
            }
        }
        #endregion
    }
}
