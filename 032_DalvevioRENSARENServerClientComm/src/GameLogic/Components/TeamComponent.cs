/*
 * Records which team an entity belongs to; the team is set at construction or replaced through
 * UpdateTeam, and the component is saved when added at runtime.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class TeamComponent : IComponent
    {
        [fsIgnore]
        [IncludeInSavegame]
        public Team Team { get; private set; }

        [UsedImplicitly]
        public TeamComponent()
        {
        }

        public TeamComponent(Team team)
        {
            Team = team;
        }

        /// <summary>
        /// Replaces the team in place, so holders of this component see the new team without
        /// re-adding it.
        /// </summary>
        public void UpdateTeam(Team team)
        {
            Team = team;
        }
    }
}
