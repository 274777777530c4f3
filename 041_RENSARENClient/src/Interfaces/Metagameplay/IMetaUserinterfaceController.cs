/*
 * Drives the meta-game user interface, from entering the main menu after login onward. It receives
 * chat, friends and challenge services once they exist, and shows dialogs, news, coupons, quests
 * and rating prompts. It also reacts to connection, achievement and initialization events.
 * Rotation info is fetched as a promise and then passed on to the rotation scenes and to main menu
 * creation.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.Tutorial;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaUserinterfaceController : IDisposable, IDynamicWindowController
    {
        /// <summary>
        /// The callback receives the chosen name; closeTrigger has the same ulong type that the
        /// tutorial controller passes.
        /// </summary>
        void ShowNameChangeDialog(Action<string> changeNameCallback, string suggestedName, ulong closeTrigger);
        void InitializeServices(IChatViewModel createChat, IFriendsListController friendsList, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IChallengeRequestObserver challengeStatisticsObserver);
        void ShowErrorAndCloseApplication(string message);
        void ShowNewsWindow(INewsWindowViewModel viewModel, Action onFinishedCallback);
        void SetEntityId(string entityId);
        /// <summary>
        /// Write-only, so the tutorial system is injected and never read back through this
        /// contract.
        /// </summary>
        IReactiveTutorialSystem TutorialSystem { set; }
        /// <summary>
        /// It is observable, and the UI factory's CreateChat takes this same observable type, so a
        /// chat scene can follow channel changes.
        /// </summary>
        IObservableValue<IChatChannelViewModel> MetaGameplayChatChannelViewModel { get; }
        IAchievementPopupController AchievementPopupController { get; }
        void OnAchievementServiceInitialized(IAchievementServiceAdapter achievementServiceAdapter);
        /// <summary>
        /// Soft disconnects and reconnects carry a float time value, while a hard disconnect
        /// carries none.
        /// </summary>
        void OnSoftDisconnected(float timeLeft);
        void OnReconnected(float newTime);
        void OnHardDisconnected();
        void ShowMainMenuFull();
        void OnAchievementCompleted(IAchievement achievement);
        void OnMetaGameplayInitialized(IMetaGameplayInstance metaGameplayInstance);
        void OpenCouponScene(Action onFinished);
        void OpenDailyQuestOverview(Action onClose);
        void ShowRateGameDialogue(Action onFinishedCallback);
        /// <summary>
        /// Returns a pending rotation that CheckAndShowRotationScenes accepts directly as a
        /// promise; onClosed runs after those scenes.
        /// </summary>
        IPromise<RotationInformationDto> LookupChampionRotation();
        void CheckAndShowRotationScenes(IPromise<RotationInformationDto> promise, Action onClosed);
        void StartMainMenuEntering(bool afterLogin);
        void CreateMainMenu(RotationInformationDto rotationInformation);
    }
}
