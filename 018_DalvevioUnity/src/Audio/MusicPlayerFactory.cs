/*
 * Creates one shared MusicPlayer the first time Instance is read and returns that same object on
 * every later access.
 */
namespace Dalvevio.Unity.Audio
{
    public static class MusicPlayerFactory
    {
        private static MusicPlayer sMusicPlayer;
        /// <summary>
        /// Singleton instance is given.
        /// </summary>
        public static MusicPlayer Instance
        {
            get
            {
                if (sMusicPlayer == null)
                {
                    sMusicPlayer = new MusicPlayer();
                }
                return sMusicPlayer;
            }
        }
    }
}
