using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.GameLogic;
namespace RENSAREN.Client.UserInterface.FactionTrophiesClaimScene {
    /// <summary>
    /// This file contains custom logic code.
    /// </summary>
    public partial class FactionTrophiesClaimSceneLogic : ABaseUserInterfaceScene, RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene.IFactionTrophiesClaimScene {
        /// <summary>
        /// Stays null until something assigns it; Dispose checks for null before releasing it.
        /// </summary>
        private RENSAREN.Client.Interfaces.UserInterface.IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// The claim panel and the title walk one queue of the complete, unclaimed trophies; once it
        /// is empty the scene hides and the overview is shown.
        /// </summary>
        public void SetData(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IFactionTrophyOverviewViewModel factionTrophyOverviewViewModel,
            RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IAchievementListViewModel achievementListViewModel,
            System.Action showFactionTrophiesOverviewScene, RENSAREN.Client.Interfaces.UserInterface.IUIContext uiContext) {
            var claimQueue = new RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression.FactionTrophyClaimQueueViewModel(achievementListViewModel, () => {
                Hide();
                showFactionTrophiesOverviewScene();
            });
            FactionTrophyClaimTitlePanel.SetData(claimQueue.NextUnclaimedAchievement, FactionTrophyClaimPanel.IsClaiming, uiContext);
            FactionTrophyClaimPanel.SetData(factionTrophyOverviewViewModel, claimQueue, uiContext);
        }
    }
}
