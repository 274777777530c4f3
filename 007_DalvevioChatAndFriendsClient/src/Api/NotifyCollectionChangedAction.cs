namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// Defines possible actions that might happen with observable enumerable
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        /// <summary>
        /// Something was deleted from the collection.
        /// </summary>
        Deleted,
        /// <summary>
        /// Something was added to the collection.
        /// </summary>
        Added
    }
}
