/*
 * Creates one shared Commentator the first time Instance is read and returns that same object on
 * every later access.
 */
namespace Dalvevio.Unity.Audio
{
    public static class CommentatorFactory
    {
        private static Commentator sCommentator;
        /// <summary>
        /// Singleton instance is given.
        /// </summary>
        public static Commentator Instance
        {
            get
            {
                if (sCommentator == null)
                {
                    sCommentator = new Commentator();
                }
                return sCommentator;
            }
        }
    }
}
