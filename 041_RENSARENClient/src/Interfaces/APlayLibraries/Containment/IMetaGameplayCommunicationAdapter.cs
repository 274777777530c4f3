/*
 * Declares the meta-gameplay adapter that client code uses for matchmaking, scripted missions,
 * purchases, loadout edits, tutorial progress, achievements, leagues, coupons and daily quests.
 * Init is the only member that receives the communication object, the metagameplay data, the time
 * provider and the user credentials. Requests that need an answer return IPromise values, while
 * plain updates return void. Results that are not tied to one call are reported through the four
 * events and the set-only OnMadeMatch callback.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using System;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using MatchType = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType;

namespace RENSAREN.Client.Interfaces.APlayLibraries.Containment
{
    /// <summary>
    /// the intern interface to do communication via the participants class
    /// </summary>
    public interface IMetaGameplayCommunicationAdapter : RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ITutorialProgressController
    {
        #region Events

        /// <summary>
        /// Same event name and argument type as on IAccountCommunicationAdapter, so both adapters
        /// can report a received mission instance in the same shape.
        /// </summary>
        event EventHandler<Events.MissionInstanceReceivedEventArgs> OnMissionInstanceReceived;

        event EventHandler<Events.AetherShellGeneratedEventArgs> OnAetherShellGenerated;

        event EventHandler<Events.ResponseEventArgs> OnStartMissionCancelled;

        event EventHandler<Events.MetaGameplayInitializedEventArgs> OnMetaGameplayInitialized;

        #endregion


        /// <summary>
        /// This is set-only, so a caller can install a MatchConfiguration handler but cannot read
        /// it back. Unlike the events above, it offers no += subscription.
        /// </summary>
        Action<MatchConfiguration> OnMadeMatch { set; }

        void Init(IMetaGameplayCommunicationObject metaGameplayCommunicationObject, MetaGameplayData metaGameplayData, ITimeProvider timeProvider, IUserCredentials userCredentials);

        string AccountHash { get; }

        void MakeMatch(string avatarImage, IMetaGameplayController metagameplayController);
        /// <summary>
        /// This overload adds an explicit account list, a MatchType, a master image and a waiting
        /// TimeSpan to what the single-image overload takes. Both overloads take the
        /// IMetaGameplayController.
        /// </summary>
        void MakeMatch(string[] accounts, MatchType matchType, string masterimage, TimeSpan timeWaiting, IMetaGameplayController metagameplayController);

        void MakeScriptedMission(int challengeId, string avatarImage);

        void UpdateLastRotationTicks(long ticks);

        void SkipTutorial();
        void MarkRateDialogueAchievementAsTriggered(int achievementId);
        void MarkAsAlreadyRatedTheGame();
        void MarkTriggeredRateDialogueAchievementsAsSeen();

        IPromise<ClaimAchievementResponse> ClaimAchievement(long serviceId);
        IPromise<object> RequestAetherShellsFromCharge();

        /// <summary>
        /// The session hash is a Guid here, whereas IGameClientCommunicationAdapter.Login takes its
        /// session hash as a string. The promise resolves to a long.
        /// </summary>
        IPromise<long> UpdateMasterImage(long imageId, Guid sessionHash);

        void UpdateCurrentTutorialSavePoint(long savePoint);

        void StartMatch(MissionSpecification missionSpecification);

        void StartScriptedMission();

        /// <summary>
        /// Same signature as IAccountCommunicationAdapter.AbortJoinMission.
        /// </summary>
        void AbortJoinMission();
        IPromise<RequestToJoinLeagueResponse> RequestToJoinLeague();

        /// <summary>
        /// The purchase overload is chosen by the static type of the argument. For example,
        /// BuyWithHardCurrency(skin) with an ISkinData variable binds to the ISkinData overload at
        /// compile time. Ships and characters have soft, hard and dismissal-discount variants.
        /// Packages, master images, skins and skill data have only soft and hard variants. Most
        /// resolve to a ulong; the package overloads resolve to object.
        /// </summary>
        IPromise<ulong> BuyWithSoftCurrency(ICoreData ship);
        IPromise<ulong> BuyWithHardCurrency(ICoreData ship);
        IPromise<ulong> BuyWithHardCurrencyDismissalDiscount(ICoreData ship);
        IPromise<ulong> BuyWithSoftCurrency(ICharacterData character);
        IPromise<ulong> BuyWithHardCurrency(ICharacterData character);
        IPromise<ulong> BuyWithHardCurrencyDismissalDiscount(ICharacterData character);
        IPromise<object> BuyWithSoftCurrency(RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShellPackage package);
        IPromise<object> BuyWithHardCurrency(RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShellPackage package);
        IPromise<ulong> BuyWithSoftCurrency(MasterImageData masterImage);
        IPromise<ulong> BuyWithHardCurrency(MasterImageData masterImage);
        IPromise<ulong> BuyWithSoftCurrency(ISkinData skin);
        IPromise<ulong> BuyWithHardCurrency(ISkinData skin);

        void UpdateAccountName(string name);
        void CheckForLevelUp();

        /// <summary>
        /// Characters and shells offer Set, Replace and Remove. Ships offer only Set and Replace,
        /// so no member here removes a ship from the loadout.
        /// </summary>
        void ReplaceCharacterInLoadout(ulong oldItem, ulong newItem);
        void SetCharacterInLoadout(ulong newItem);

        void SetShellInLoadout(ulong newItem);
        void ReplaceShellInLoadout(ulong oldItem, ulong newItem);

        void SetShipInLoadout(ulong newItem);
        void ReplaceShipInLoadout(ulong oldItem, ulong newItem);

        IPromise<ProcessDailyQuestUpdateFeedback> ProcessDailyQuestUpdate();

        void SetSkinForShip(ulong skin);
        /// <summary>
        /// A ship skin needs only the skin id, but a character skin also needs the character id it
        /// applies to.
        /// </summary>
        void SetSkinForCharacter(ulong character, ulong skin);

        IPromise<ClaimMissionBonusRewardResponse> ClaimMissionBonusShellPackage();
        /// <summary>
        /// The coupon system app key is passed with every call as a Guid, next to the code string.
        /// </summary>
        IPromise<CouponRequestResponse> RedeemCouponCode(string couponCode, Guid couponSystemAppKey);
        IPromise<BuyNewDailyQuestFeedback> BuyNewDailyQuest(int slotIndex);

        void RemoveCharacterFromLoadout(ulong oldItem);

        void RemoveShellFromLoadout(ulong oldItem);

        IPromise<ulong> BuyWithHardCurrency(ISkillData shell);
        IPromise<ulong> BuyWithSoftCurrency(ISkillData shell);
    }
}
