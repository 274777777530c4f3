namespace RENSAREN.Client.Interfaces.Metagameplay.MasterImage
{
    /// <summary>
    /// representation of player related display data
    /// </summary>
    public interface IPlayerData
    {
        /// <summary>
        /// Holds a master image reference as a string; the lookup facade returns local file names,
        /// so callers should not assume this is already a local path.
        /// </summary>
        string MasterImage { get; }
        string DisplayName { get; }
        int EloScore { get; }
    }
}
