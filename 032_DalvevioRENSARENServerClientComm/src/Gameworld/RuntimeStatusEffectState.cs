namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Lifecycle of a runtime status effect; the order runs from active, to expiring, to removal.
    /// </summary>
    public enum RuntimeStatusEffectState
    {
        /// <summary>
        /// The runtime effect is currently active and may or may not expire.
        /// </summary>
        IsActive,
        /// <summary>
        /// The runtime effect will expire.
        /// </summary>
        WillExpire,
        /// <summary>
        /// The runtime effect will expire and the effect should be removed.
        /// </summary>
        ToBeRemoved,
    }
}
