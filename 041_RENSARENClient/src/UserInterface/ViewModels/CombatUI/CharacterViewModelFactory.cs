/*
 * Creates character view models that share one selection, team info component and alliance
 * resolver, so every view model made by one factory resolves alliances against the same team data.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class CharacterViewModelFactory : ICharacterViewModelFactory
    {
        private readonly IEnumerable<int> mOwnTeamId;
        private readonly TeamInfoComponent mTeamInfoComponent;
        private readonly EntityAllianceResolver mEntityAllianceResolver;
        private readonly ISelection mSelection;

        public CharacterViewModelFactory(ISelection selection, IEnumerable<int> ownTeamId, TeamInfoComponent teamInfoComponent)
        {
            this.mSelection = selection;
            this.mOwnTeamId = ownTeamId;
            this.mTeamInfoComponent = teamInfoComponent;
            // The resolver is built once from the team info component and is passed to every view
            // model this factory creates.
            this.mEntityAllianceResolver = new EntityAllianceResolver(this.mTeamInfoComponent);
        }

        public ICharacterViewModel CreateCharacterViewModel(IVisualEntity character, IActiveTeam activeTeam)
        {
            // The selection's active entity is read at creation time and passed alongside the
            // selection itself.
            return new global::RENSAREN.Client.ViewModels.CharacterViewModel(character, this.mSelection.ActiveEntity, this.mSelection, this.mTeamInfoComponent, this.mEntityAllianceResolver);
        }
    }
}
