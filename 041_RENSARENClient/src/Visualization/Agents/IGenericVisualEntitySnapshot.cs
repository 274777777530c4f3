namespace RENSAREN.Client.Visualization.Agents
{
    /// <summary>
    /// State of one visual entity as taken by GetSnapshot; each view applies only its own kind
    /// (CharacterViewSnapshot for CharacterView), and views that keep no state return null.
    /// </summary>
    public interface IGenericVisualEntitySnapshot
    {
    }
}
