namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    /// <summary>
    /// What a background job is handed to work on; each job casts it back to its own context
    /// class (AITurnThreadContext), and BackgroundThreadNullContext stands for none.
    /// </summary>
    public interface IBackgroundThreadContext
    {
    }
}
