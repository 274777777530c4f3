using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// Represents a factory for <see cref="CoreAetherTransferEffectFeedback"/> instances.
    /// </summary>
    public interface ICoreAtherTransferEffectFeedbackFactory : IJsonSerializableObject
	{
        /// <summary>
        /// Creates a new <see cref="CoreAetherTransferEffectFeedback"/> instance.
        /// </summary>
        /// <param name="id">The ID of the express the feedback represents.</param>
        /// <param name="parameters">The skill parameters the feedback was constructed from.</param>
        /// <returns>A <see cref="CoreAetherTransferEffectFeedback"/> instance.</returns>
        CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters);
    }
}
