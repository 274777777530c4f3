/*
 * Saved data for a team. It holds a team id, a reported importance value and four lists of agent
 * snapshots: invisible enemies, known enemies, known threats and known neutrals. The id and the
 * importance are marked fsIgnore as well as IncludeInSavegame. The snapshot lists are public
 * fields, so any caller can replace them.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AITeamRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame, fsIgnore]
        public int TeamId { get; set; }

        [IncludeInSavegame, fsIgnore]
        public float ReportedImportance { get; set; }

        [IncludeInSavegame]
        public List<IAgentSnapshot> InvisibleEnemySnapshots = new List<IAgentSnapshot>();

        [IncludeInSavegame]
        public List<IAgentSnapshot> KnownEnemySnapshots = new List<IAgentSnapshot>();

        [IncludeInSavegame]
        public List<IAgentSnapshot> KnownThreatSnapshots = new List<IAgentSnapshot>();

        [IncludeInSavegame]
        public List<IAgentSnapshot> KnownNeutralSnapshots = new List<IAgentSnapshot>();

        [UsedImplicitly]
        public AITeamRuntimeDataComponent()
        {
        }
    }
}
