using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
	/// <summary>
	/// A filter determines whether an element
	/// should be filtered from inclusion in a result
	/// </summary>
	public interface IFilter : IJsonSerializableObject
	{
		/// <summary>
		/// Whether the given target is included in the result.
		/// </summary>
		bool Filter(object target);
	}

    /// <summary>
    /// Describes a trigger flag
    /// </summary>
    [System.Flags]
    public enum TutorialTriggerFlag : long
	{
        /// <summary>
        /// If the player loses during a mission this option reloads the latest savepoint, even if the player has skipped tutorial.
        /// </summary>
		ReloadSavepointOnLose = 1L,

        /// <summary>
        /// After an skipping of a tutorial in GameStartSimulated state this option skips the mainmenu assuming that the player is logged in.
        /// </summary>
        SkipMainMenuOnLogin = 2L,

        /// <summary>
        /// Loading the same savepoint upon request will not process trigger again.
        /// </summary>
        AllowDuplicateSavepointLoads = 4L,

        /// <summary>
        /// Applies the rewards that were delayed during the tutorial.
        /// Rewards are delayed to keep the player inside the tutorial. (e.g. when buying characters from the shop)
        /// </summary>
        ApplyDelayedRewards = 8L
    }
}
