/*
 * Creates one shared Audience the first time Instance is read and returns that same object on
 * every later access.
 */
namespace Dalvevio.Unity.Audio
{
    public static class AudienceFactory
    {
        private static Audience sAudience;
        /// <summary>
        /// Singleton instance is given.
        /// </summary>
        public static Audience Instance
        {
            get
            {
                if (sAudience == null)
                {
                    sAudience = new Audience();
                }
                return sAudience;
            }
        }
    }
}
