using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Every active spawn in the game instantly gets a MapObject assigned, which will
    /// at runtime be this component.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class SpawnGroupComponent : IComponent
    {
        /// <summary>
        /// Snapshot of the spawn group state that is written into savegames.
        /// </summary>
        [IncludeInSavegame]
        public SpawnGroup.SerializableData SpawnGroupData { get; set; }

        /// <summary>
        /// Saved together with SpawnGroupData so the spawn can be matched up again after loading.
        /// </summary>
        [IncludeInSavegame]
        public Guid Id { get; set; }

        [UsedImplicitly]
        public SpawnGroupComponent()
        { }
    }
}
