using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// State values that carry over from turn to turn (and through a save), keyed by the
    /// definition's debug name, since definitions themselves are not saved.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class AIAgentContinuousStateValueDataComponent : IComponent
    {
        [IncludeInSavegame]
        public Dictionary<string, float> SavedStateValues { get; set; } = new Dictionary<string, float>();

        [UsedImplicitly]
        public AIAgentContinuousStateValueDataComponent()
        {
        }

        public void SaveStateValue(AIAgentStateValueDefinition definition, float value)
        {
            SavedStateValues[definition.DebugName] = value;
        }

        /// <summary>
        /// The saved value, or defaultValue if none was saved for this definition.
        /// </summary>
        public float GetSavedStateValueOrDefault(AIAgentStateValueDefinition definition, float defaultValue)
        {
            float value;
            return SavedStateValues.TryGetValue(definition.DebugName, out value) ? value : defaultValue;
        }
    }
}
