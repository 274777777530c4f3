namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Outcome of looking up and updating the progression entry of one roster slot.
    /// </summary>
    public enum ProgressionResultType
    {
        /// <summary>
        /// Denotes that the rooster slot that is being looked up
        /// for progression does not contain any progression entry at all.
        /// </summary>
        NoProgressionEntry,
        /// <summary>
        /// Denotes that the roster slot contains a progression entry,
        /// but the entry does not translate into an entity.
        /// </summary>
        InvalidItemInProgression,
        /// <summary>
        /// The progression item was updated without problems.
        /// </summary>
        Succeeded,
    }
}
