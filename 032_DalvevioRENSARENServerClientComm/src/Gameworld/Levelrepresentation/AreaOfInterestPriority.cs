namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    /// <summary>
    /// Enumeration of AreaOfInterestPriorities
    /// </summary>
    public enum AreaOfInterestPriority
    {
        /// <summary>
        /// Defines normal aoi
        /// </summary>
        Low = 0,
        /// <summary>
        /// Defines aoi where triggers will be processed before others
        /// </summary>
        Medium = 50,
        /// <summary>
        /// Defines aoi with the highest priority.
        /// </summary>
        High=100
    }
}
