/*
 * Builds the view models for the battle screen from services captured once at construction: a
 * character view model factory wired to the current selection, own team ids and the environment's
 * team info, and a campaign view model whose options menu holds savegame and player management
 * panels. Each Create call makes new instances rather than reusing earlier ones.
 */
using System.Collections.Generic;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class BattleViewModelsFactory : IBattleViewModelsFactory
    {
        private readonly MetaSystemsContext mMetaSystemsContext;
        private readonly IMissionInstance mMissionInstance;
        private readonly IEnumerable<int> mOwnTeamId;
        private readonly IProfileUIViewModel mProfileViewModel;
        private readonly ISavegameManager mSavegameManager;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly ISelection mSelection;
        private readonly IMissionCommands mMissionCommands;

        /// <summary>
        /// Only Selection and MissionCommands are taken from interactionServices; the services
        /// object itself is not kept, so later changes to its properties are not seen here.
        /// </summary>
        public BattleViewModelsFactory(MetaSystemsContext metaSystemsContext, IInteractionServices interactionServices, IMissionInstance missionInstance, IProfileUIViewModel profileViewModel, IEnumerable<int> ownTeamId, ISavegameManager savegameManager, IMultiplayerManager multiplayerManager)
        {
            mMetaSystemsContext = metaSystemsContext;
            mMissionInstance = missionInstance;
            mSelection = interactionServices.Selection;
            mOwnTeamId = ownTeamId;
            mSavegameManager = savegameManager;
            this.mMultiplayerManager = multiplayerManager;
            mProfileViewModel = profileViewModel;
            mMissionCommands = interactionServices.MissionCommands;
        }

        #region Combat UI

        public ICharacterViewModelFactory CreateCharacterViewModelFactory()
        {
            // The team info component is read from the gameworld's environment entity at call
            // time, so the mission instance needs a gameworld instance with an environment entity
            // whenever this is called.
            return new CharacterViewModelFactory(mSelection, mOwnTeamId, mMissionInstance.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>());
        }

        #endregion
        
        public ICampaignViewModel CreateCampaignViewModel()
        {
            var campaignEntity = this.mMetaSystemsContext.CampaignEntity;
            var mainMenuViewModel = this.mProfileViewModel.MainMenuViewModel;
            // Of the two savegame panels, the one made by CreateForSaveGameDisplay receives a
            // SaveGameContext holding the meta systems, the mission and the multiplayer manager,
            // while the one made by CreateForLoadGameDisplay needs only the savegame manager.
            var loadGameViewModel = SavegamePanelViewModel.CreateForSaveGameDisplay(mSavegameManager, new SaveGameContext(mMetaSystemsContext, mMissionInstance, mMultiplayerManager));
            var saveGameViewModel = SavegamePanelViewModel.CreateForLoadGameDisplay(mSavegameManager);
            var playerManagementPanelViewModel = mProfileViewModel.CreatePlayerManagementPanelViewModel(mMissionCommands, mMetaSystemsContext);
            // The options menu receives the main menu first, then the CreateForSaveGameDisplay
            // panel, then the CreateForLoadGameDisplay panel, then the player management panel.
            var optionsViewModel = new OptionsMenuViewModel(
                mainMenuViewModel, loadGameViewModel, saveGameViewModel, playerManagementPanelViewModel, mSavegameManager, mMultiplayerManager);

            return new CampaignViewModel(campaignEntity, mainMenuViewModel, optionsViewModel);
        }
    }
}
