/*
 * Campaign screen view model that shows the time of day from the campaign entity's visual state
 * component. It also returns to the main menu and makes quick saves through the save-game view
 * model of the options menu it is given. Dispose disposes that options menu, so this object takes
 * over its lifetime.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.Unity.NGUI.DataBinding;

    using RENSAREN.Client.Mission.ResourceLoading;
    using RENSAREN.Client.Mission.State;
    using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
    using RENSAREN.Client.ViewModels;

    public class CampaignViewModel : ICampaignViewModel, IGameworldStatusValueObserverCollection
    {
        private readonly IMainMenuViewModel mMainMenuViewModel;
        private readonly CampaignVisualStateComponent mVisualStateComponent;

        public CampaignViewModel(Entity campaignEntity, IMainMenuViewModel mainMenuViewModel, IOptionsMenuViewModel optionsMenuViewModel)
        {
            this.mVisualStateComponent = campaignEntity.GetComponent<CampaignVisualStateComponent>();
            this.mMainMenuViewModel = mainMenuViewModel;

            this.OptionsMenu = optionsMenuViewModel;
        }

        /// <summary>
        /// Passes the component's observable straight through, so bindings follow it directly.
        /// </summary>
        public IObservableValue<int> TimeOfDay => this.mVisualStateComponent.TimeOfDay;
        
        public void Dispose()
        {
            this.OptionsMenu.Dispose();
        }

        public void UpdateStatusValue(Entity activeEntity, int statusValueId, int newValue)
        {
        }

        public void QuitCampaign()
        {
            this.mMainMenuViewModel.LoadMainMenuFromCampaign(null);
        }

        public void SaveQuick()
        {
            // Every quick save passes the same fixed SavegamePath.
            this.OptionsMenu.SaveGameViewModel.SaveGame(new Savegames.SavegameBrief
            {
                SavegamePath = "QuickSave"
            });
        }

        public IOptionsMenuViewModel OptionsMenu { get; }
    }
}
