using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The reactions of an entity to noises, by the id of the noise.
    /// </summary>
    public class NoiseReactionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public Dictionary<int, List<NoiseReaction>> Reactions { get; set; } = new Dictionary<int, List<NoiseReaction>>();

        [UsedImplicitly]
        public NoiseReactionComponent()
        { }

        /// <summary>
        /// Null when the entity has no reaction to a noise of this id.
        /// </summary>
        public List<NoiseReaction> GetReaction(NoiseData noiseData)
        {
            List<NoiseReaction> reactions;
            return Reactions.TryGetValue(noiseData.Id, out reactions) ? reactions : null;
        }

        /// <summary>
        /// The reactions themselves are shared with the template.
        /// </summary>
        public object Instantiate()
        {
            return new NoiseReactionComponent
            {
                Reactions = Reactions.ToDictionary(p => p.Key, p => p.Value.ToList())
            };
        }
    }
}
