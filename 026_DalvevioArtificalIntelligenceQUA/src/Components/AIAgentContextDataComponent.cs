/*
 * Holds an agent's runtime AI context together with its private perception lists: active and
 * passive visible enemies, visible neutrals, visible allies, and a map from disappeared enemies to
 * their visibility data. Every member is marked IgnoreInSavegame and fsIgnore, so none of it is
 * saved. Callers must rebuild all of it at runtime.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AIAgentContextDataComponent : IComponent
    {
        /// <summary>
        /// This property stays null until something assigns it. AlarmAuthoritiesCalculationResult
        /// reads AIAgentContext.AIAgent from it without checking for null.
        /// </summary>
        [IgnoreInSavegame, fsIgnore]
        public AIAgentContext AIAgentContext { get; set; }

        [IgnoreInSavegame, fsIgnore]
        public List<IAgentSnapshot> PrivateActiveVisibleEnemySnapshots { get; } = new List<IAgentSnapshot>();

        [IgnoreInSavegame, fsIgnore]
        public List<IAgentSnapshot> PrivatePassiveVisibleEnemySnapshots { get; } = new List<IAgentSnapshot>();

        [IgnoreInSavegame, fsIgnore]
        public List<IAgentSnapshot> PrivateVisibleNeutralSnapshots { get; } = new List<IAgentSnapshot>();

        [IgnoreInSavegame, fsIgnore]
        public List<IAgentSnapshot> PrivateVisibleAllySnapshots { get; } = new List<IAgentSnapshot>();

        [IgnoreInSavegame, fsIgnore]
        public Dictionary<IAgentSnapshot, DetectionComponent.VisibilityData> PrivateDisappearedEnemyDataDict { get; } = new Dictionary<IAgentSnapshot, DetectionComponent.VisibilityData>();

        [UsedImplicitly]
        public AIAgentContextDataComponent()
        {
        }
    }
}
