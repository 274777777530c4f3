/*
 * Context-free marker passed where a background run needs no data, shared as a single instance.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    public class BackgroundThreadNullContext : IBackgroundThreadContext
    {
        public static BackgroundThreadNullContext Instance { get; } = new BackgroundThreadNullContext();

        private BackgroundThreadNullContext()
        {
        }
    }
}
