/*
 * Bridges client metagameplay requests to a communication object. Each request is wrapped in a
 * Message, serialized with JsonFx and passed to CommunicationObject.SendMessage together with a
 * numeric id. Requests that expect an answer register a callback under that id in
 * mResponseDictionary. When the communication object raises OnRespondToMessage, that callback
 * deserializes the MessageResponse and resolves or fails the caller's promise. Init must run
 * first, because it assigns CommunicationObject and subscribes to the events that are re-raised to
 * this adapter's own subscribers. For Ranked and Unranked matches, MakeMatch, StartMatch and
 * StartMissionAccepted stamp times in that order and log MATCH_FOUND and MATCH_STARTED statistics
 * from the gaps between them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Events;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.APlayIntegration.Adapter
{
    /// <summary>
    /// Implements both the metagameplay adapter and the tutorial-progress interfaces on one
    /// instance, so both share the same communication object, serializer and response table.
    /// </summary>
    public class MetaGameplayCommunicationAdapter :
        IMetaGameplayCommunicationAdapter,
        ITutorialProgressController
    {
        #region Variables

        /// <summary>
        /// Maps each request id to the callback that completes its promise. Ids come from Count +
        /// 1, and entries are not removed in this class, so ids run 1, 2, 3 and so on. Id 0, used
        /// for fire-and-forget messages, never has an entry.
        /// </summary>
        private readonly Dictionary<ulong, Action<string>> mResponseDictionary;
        /// <summary>
        /// Backing delegates for the events declared below. The explicit add/remove accessors store
        /// handlers here so the private relay methods can invoke them with this adapter as sender.
        /// A null field means no subscriber, which each raise checks first.
        /// </summary>
        private EventHandler<MissionInstanceReceivedEventArgs> mOnMissionInstanceReceivedDelegate;
        private EventHandler<AetherShellGeneratedEventArgs> mOnAetherShellGeneratedDelegate;
        private EventHandler<MetaGameplayInitializedEventArgs> mOnMetaGameplayInitializedDelegate;
        private EventHandler<AccountMetaDataChangedEventArgs> mOnAccountMetagameplayDataChangedDelegate;
        private EventHandler<ResponseEventArgs> mOnStartMissionCancelledDelegate;
        /// <summary>
        /// UTC time at which MakeMatch last sent a Ranked or Unranked request. Other match types
        /// leave it untouched, and until the first such request it holds default(DateTime).
        /// </summary>
        private DateTime mMatchMadeTime;
        /// <summary>
        /// UTC time at which StartMatch last asked the communication object to start a mission.
        /// StartMissionAccepted subtracts mMatchMadeTime from it and subtracts it from the current
        /// time.
        /// </summary>
        private DateTime mReadyTime;
        private ITimeProvider mTimeProvider;
        readonly JsonFxSerializer mJsonFxSerializer;
        #endregion

        #region Properties

        /// <summary>
        /// Assigned only in Init. Any member that reads it, including AccountHash and every send
        /// method, dereferences null if called before Init.
        /// </summary>
        private IMetaGameplayCommunicationObject CommunicationObject { get; set; }

        #endregion

        #region Events

        public event EventHandler<MissionInstanceReceivedEventArgs> OnMissionInstanceReceived
        {
            add { mOnMissionInstanceReceivedDelegate += value; }
            remove { mOnMissionInstanceReceivedDelegate -= value; }
        }

        public event EventHandler<AetherShellGeneratedEventArgs> OnAetherShellGenerated
        {
            add { mOnAetherShellGeneratedDelegate += value; }
            remove { mOnAetherShellGeneratedDelegate -= value; }
        }

        public event EventHandler<ResponseEventArgs> OnStartMissionCancelled
        {
            add { mOnStartMissionCancelledDelegate += value; }
            remove { mOnStartMissionCancelledDelegate -= value; }
        }

        public event EventHandler<MetaGameplayInitializedEventArgs> OnMetaGameplayInitialized
        {
            add { mOnMetaGameplayInitializedDelegate += value; }
            remove { mOnMetaGameplayInitializedDelegate -= value; }
        }

        /// <summary>
        /// Invoked by MatchMade with the match configuration. The getter is private, so outside
        /// code can assign it but not read it, and each assignment replaces the previous callback,
        /// unlike the += of the events above.
        /// </summary>
        public Action<MatchConfiguration> OnMadeMatch { private get; set; }

        /// <summary>
        /// Reads through to the communication object. StartMissionAccepted compares this value with
        /// each player's AccountHash.ToString() to find the local player.
        /// </summary>
        public string AccountHash
        {
            get { return CommunicationObject.AccountHash; }
        }

        #endregion

        public MetaGameplayCommunicationAdapter()
        {
            mJsonFxSerializer = new JsonFxSerializer(false);
            mResponseDictionary = new Dictionary<ulong, Action<string>>(new AotCompatibleComparer<ulong>());
        }

        #region IMetaGameplayCommunicationAdapter Members

        /// <summary>
        /// Must be called before any other member. It stores the time provider and the
        /// communication object, subscribes the relay handlers, then raises
        /// OnMetaGameplayInitialized. Calling it again adds the handlers a second time, so each
        /// communication event would then be relayed twice.
        /// </summary>
        public void Init(IMetaGameplayCommunicationObject metaGameplayCommunicationObject,
                         MetaGameplayData metaGameplayData, ITimeProvider timeProvider, IUserCredentials userCredentials)
        {
            mTimeProvider = timeProvider;
            CommunicationObject = metaGameplayCommunicationObject;
            CommunicationObject.OnStartMissionAccepted += StartMissionAccepted;
            CommunicationObject.OnStartMissionCancelled += StartMissionCancelled;
            CommunicationObject.OnMadeMatch += MatchMade;
            CommunicationObject.OnAetherShellGenerated += AetherShellGenerated;
            CommunicationObject.OnRespondToMessage += HandleMessageResponse;

            // Subscribers must attach to OnMetaGameplayInitialized before Init runs. The event is
            // raised only here and synchronously, so a handler added later never receives it.
            if (mOnMetaGameplayInitializedDelegate != null)
                mOnMetaGameplayInitializedDelegate(this, new MetaGameplayInitializedEventArgs(metaGameplayData,
                                                                                              userCredentials));
        }

        /// <summary>
        /// Routes a server reply to the callback registered under its id. Replies whose id is
        /// unknown, including 0, are dropped silently. The entry stays in the table, so a second
        /// reply with the same id runs the callback again.
        /// </summary>
        private void HandleMessageResponse(object sender, MessageResponseEventArgs eventArgs)
        {
            Action<string> responseAction;
            if (!mResponseDictionary.TryGetValue(eventArgs.Id, out responseAction)) return;
            responseAction(eventArgs.SerializedData);
        }

        /// <summary>
        /// Re-raises the communication object's event with the same arguments, but with this
        /// adapter as the sender.
        /// </summary>
        private void AetherShellGenerated(object sender, AetherShellGeneratedEventArgs eventArgs)
        {
            if (mOnAetherShellGeneratedDelegate != null)
                mOnAetherShellGeneratedDelegate(this, eventArgs);
        }

        /// <summary>
        /// Always forwards the accepted mission to OnMissionInstanceReceived first, so subscribers
        /// are notified even if the statistics step below throws. Statistics are logged only when
        /// at least one player has a Ranked or Unranked match type.
        /// </summary>
        private void StartMissionAccepted(object sender, MissionInstanceReceivedEventArgs eventArgs)
        {
            // fire event to launch match
            if (mOnMissionInstanceReceivedDelegate != null)
                mOnMissionInstanceReceivedDelegate(this, eventArgs);

            // if it's not a PvP match, we don't need to track
            if (
                eventArgs.PlayerInfos.All(
                    a =>
                    a.MatchType != MatchType.Unranked && a.MatchType != MatchType.Ranked))
                return;

            // Matching is by string equality between the player's AccountHash and
            // CommunicationObject.AccountHash. If no player matches, the method throws after the
            // mission event has already been raised.
            IClientPlayerInfo localPlayerInfo = eventArgs.PlayerInfos.FirstOrDefaultAotCompatible(
                a => a.AccountHash.ToString() == CommunicationObject.AccountHash);
            if (localPlayerInfo == null)
                throw new InvalidOperationException(
                    "MetaGameplayCommunicationAdapter.StartMissionAccepted(): This is not even our mission. (No player with our accounthash found)");

            // Example: MakeMatch stamps 12:00:00, StartMatch stamps 12:00:30 and acceptance
            // arrives at 12:01:15. timeUntilReady is then 30 s, logged as 0.50000 minutes, and
            // timeUntilMatchStarted is 45 s, logged as 0.75000. If MakeMatch never stamped a time,
            // the first gap spans from default(DateTime).
            TimeSpan timeUntilReady = mReadyTime - mMatchMadeTime;
            TimeSpan timeUntilMatchStarted = mTimeProvider.UtcNow - mReadyTime;

            IAccountMetagameplayData accountMetagameplayData = localPlayerInfo.AccountMetagameplayData;

            // string.Format is given no format provider, so the durations use the current culture.
            // The decimal separator in the logged five-decimal values therefore follows the device
            // locale.
            var matchStartedEvent = new StatisticsMessage
            {
                EventName = "MATCH_STARTED",
                EventParameters = new Dictionary<string, object>
                    {
                        {
                            "timeuntilready-duration-inMinutes", string.Format("{0:F5}", timeUntilReady.TotalMinutes)
                            },
                        {
                            "waitingforotherplayer-duration-inMinutes", string.Format("{0:F5}", timeUntilMatchStarted.TotalMinutes)
                            },
                        {
                            "map-name", eventArgs.MapName
                            },
                        {
                            "current-level", accountMetagameplayData.Level
                            },
                        {
                            "sc-balance", accountMetagameplayData.SoftCurrency
                            }
                            }
            };
            StatisticsEventLogger.Instance.LogEvent(matchStartedEvent);
        }

        private void StartMissionCancelled(object sender, ResponseEventArgs args)
        {
            if (mOnStartMissionCancelledDelegate != null)
                mOnStartMissionCancelledDelegate(this, args);
        }

        /// <summary>
        /// Makes a match for the local account.
        /// </summary>
        /// <param name="avatarImage">The user's avatar image.</param>
        public void MakeMatch(string avatarImage, IMetaGameplayController metagameplayController)
        {
            // Local PvE uses only this account, with zero wait time. MatchType.VsArtificialIntelligence skips the
            // MATCH_FOUND logging in the overload.
            MakeMatch(new[] {AccountHash}, MatchType.VsArtificialIntelligence, avatarImage, TimeSpan.Zero, metagameplayController);
        }

        /// <summary>
        /// Serializes a MatchmakingRequest and picks the route by account count. Two accounts go to
        /// PreparePvPMatch with both names, one goes to PreparePvEMatch, and any other count throws
        /// before anything is sent or logged. The route depends only on the count, not on
        /// matchType.
        /// </summary>
        public void MakeMatch(string[] accounts, MatchType matchType, string masterimage, TimeSpan timeWaiting,
                              IMetaGameplayController metagameplayController)
        {
            var request = new MatchmakingRequest
                              {
                                  MatchType = matchType,
                                  Players = accounts,
                                  AvatarName = masterimage
                              };

            string jsonDocument = mJsonFxSerializer.Serialize(request);

            switch (accounts.Length)
            {
                case 2:
                    CommunicationObject.PreparePvPMatch(accounts[0], accounts[1], jsonDocument);
                    break;
                case 1:
                    CommunicationObject.PreparePvEMatch(jsonDocument);
                    break;
                default:
                    throw new InvalidOperationException(string.Format(
                        "MetaGameplayCommunicationAdapter.MakeMatch(): Cannot make a match with {0} participants",
                        accounts.Length));
            }

            // MATCH_FOUND is logged and the match-made time is stamped only for the two
            // matchmaking types. For the other types, mMatchMadeTime keeps its previous value.
            if (matchType != MatchType.Unranked && matchType != MatchType.Ranked)
                return;

            var matchFoundEvent = new StatisticsMessage
            {
                EventName = "MATCH_FOUND",
                EventParameters = new Dictionary<string, object>
                    {
                        {
                            "matchmaking-duration-inMinutes", string.Format("{0:F5}", timeWaiting.TotalMinutes)
                            },
                        {
                            "match-type", matchType.ToString()
                            },
                        {
                            "current-level", metagameplayController.Level
                            },
                        {
                            "sc-balance", metagameplayController.SoftCurrency
                            }
                            }
            };
            StatisticsEventLogger.Instance.LogEvent(matchFoundEvent);

            // Stamped after logging. StartMissionAccepted later measures the ready delay from this
            // value.
            mMatchMadeTime = mTimeProvider.UtcNow;
        }

        /// <summary>
        /// Scripted missions always take the PvE route with a ScriptedMissionRequest, and they
        /// never touch the match timestamps or statistics.
        /// </summary>
        public void MakeScriptedMission(int challengeId, string avatarImage)
        {
            string request = mJsonFxSerializer.Serialize(new ScriptedMissionRequest
                                                             {
                                                                 MatchType = MatchType.Scripted,
                                                                 AvatarName = avatarImage,
                                                                 ScriptedMissionId = challengeId
                                                             });
            CommunicationObject.PreparePvEMatch(request);
        }

        /// <summary>
        /// Uses the response-tracked send even though the promise is not returned. The reply is
        /// still deserialized, and a failure is only logged through OnSendMessageRepsonse. The
        /// other void methods that create a local promise follow the same pattern.
        /// </summary>
        public void UpdateLastRotationTicks(long ticks)
        {
            var promise = new Promise<object>();
            SendMessage(new UpdateLastRotationTicksMessage {Ticks = ticks}, promise);
        }

        /// <summary>
        /// Sent with id 0, so no callback is registered and HandleMessageResponse ignores any
        /// reply.
        /// </summary>
        public void SkipTutorial()
        {
            SendMessageWithoutResponse(SkipTutorialMessage.Instance);
        }

        public void MarkRateDialogueAchievementAsTriggered(int achievementId)
        {
            var promise = new Promise<object>();
            SendMessage(new MarkRateDialogueAchievementAsTriggeredMessage {AchievementId = achievementId}, promise);
        }

        public void MarkAsAlreadyRatedTheGame()
        {
            var promise = new Promise<object>();
            SendMessage(new MarkAsAlreadyRatedTheGameMessage(), promise);
        }

        public void MarkTriggeredRateDialogueAchievementsAsSeen()
        {
            var promise = new Promise<object>();
            SendMessage(new MarkTriggeredRateDialogueAchievementsAsSeenMessage(), promise);
        }

        /// <summary>
        /// The returned promise is resolved later, when the reply carrying this request's id
        /// arrives, with the response Data cast to ClaimAchievementResponse. A non-OK status or an
        /// unreadable payload fails it instead.
        /// </summary>
        public IPromise<ClaimAchievementResponse> ClaimAchievement(long serviceId)
        {
            var promise = new Promise<ClaimAchievementResponse>();
            SendMessage(new ClaimAchievementMessage {AchievementServiceID = serviceId}, promise);
            return promise;
        }

        public IPromise<object> RequestAetherShellsFromCharge()
        {
            var promise = new Promise<object>();
            SendMessage(RequestAetherShellsFromChargeMessage.Instance, promise);
            return promise;
        }

        /// <summary>
        /// The long image id is cast to ulong for the message. The reply Data must be a boxed int,
        /// which the converter widens to long for the promise.
        /// </summary>
        public IPromise<long> UpdateMasterImage(long imageId, Guid sessionHash)
        {
            var promise = new Promise<long>();
            SendMessage<UpdateMasterImageMessage, int, long>(new UpdateMasterImageMessage { ImageId = (ulong)imageId, SessionHash = sessionHash.ToString() },
                        id => id, promise);
            return promise;
        }

        public void UpdateCurrentTutorialSavePoint(long savePoint)
        {
            Promise<object> promise = new Promise<object>();
            SendMessage(new UpdateTutorialSavePointMessage {TriggerId = savePoint}, promise);
        }

        public IPromise<ProcessDailyQuestUpdateFeedback> ProcessDailyQuestUpdate()
        {
            var promise = new Promise<ProcessDailyQuestUpdateFeedback>();
            SendMessage(new ProcessDailyQuestUpdateMessage(), promise);
            return promise;
        }

        /// <summary>
        /// Forwards only the match configuration, and only if a callback has been assigned to
        /// OnMadeMatch.
        /// </summary>
        private void MatchMade(object sender, MadeMatchEventArgs args)
        {
            if (OnMadeMatch != null)
            {
                OnMadeMatch(args.Result);
            }
        }

        /// <summary>
        /// Chooses PvE or PvP from the number of players in the specification. One player starts a
        /// PvE mission; two or more start PvP with the first two, and any further players are
        /// ignored. The ready time is stamped just before the start call.
        /// </summary>
        public void StartMatch(MissionSpecification missionSpecification)
        {
            string firstPlayer = null;
            string secondPlayer = null;

            // Adapts the three-argument PvE start to the common four-argument shape so both routes
            // can be invoked the same way. It discards the second player.
            Action<string, string, string, string> startAction = (player1, player2, map, loadout) => CommunicationObject.StartPvEMission(player1, map, loadout);

            // An empty player list leaves firstPlayer null, and the PvE start is still attempted
            // with it.
            if (missionSpecification.Players.Count > 0)
                firstPlayer = missionSpecification.Players[0];

            if (missionSpecification.Players.Count > 1)
            {
                secondPlayer = missionSpecification.Players[1];
                // Replaces the PvE lambda with the PvP start method, which receives both players,
                // the map and the serialized loadout.
                startAction = CommunicationObject.StartPvPMission;
            }

        	// Stamped before the call, so the wait that StartMissionAccepted reports covers
        	// everything after the start request.
        	mReadyTime = mTimeProvider.UtcNow;
            // The loadout is sent as a JSON string produced by the same serializer used for
            // messages.
            startAction(firstPlayer, secondPlayer, missionSpecification.Map, mJsonFxSerializer.Serialize(missionSpecification.Loadout));
        }

        public void StartScriptedMission()
        {
            var promise = new Promise<object>();
            SendMessage(StartScriptedMissionMessage.Instance, promise);
        }

        public void AbortJoinMission()
        {
            var promise = new Promise<object>();
            SendMessage(WithdrawMatchRequestMessage.Instance, promise);
        }

        public IPromise<RequestToJoinLeagueResponse> RequestToJoinLeague()
        {
            var promise = new Promise<RequestToJoinLeagueResponse>();
            SendMessage(RequestToJoinLeagueMessage.Instance, promise);
            return promise;
        }

        /// <summary>
        /// Each item buy follows this shape: a BuyMessageContext names the shop item and whether
        /// soft currency is used. The reply Data, which must be a boxed int, is cast to ulong for
        /// the promise.
        /// </summary>
        public IPromise<ulong> BuyWithSoftCurrency(ICoreData ship)
        {
            var promise = new Promise<ulong>();
            var message = new BuyShipMessage
                              {Context = new BuyMessageContext {ItemId = ship.ShopIdentifier, SoftCurrency = true}};
            SendMessage<BuyShipMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrency(ICoreData ship)
        {
            var promise = new Promise<ulong>();
            var message = new BuyShipMessage
                              {Context = new BuyMessageContext {ItemId = ship.ShopIdentifier, SoftCurrency = false}};
            SendMessage<BuyShipMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrencyDismissalDiscount(ICoreData ship)
        {
            throw new NotImplementedException(
                "MetaGameplayCommunicationAdapter.BuyWithHardCurrencyDismissalDiscount(): HardCurrencyDismissalDiscount for Ships not implemented yet!");
        }

        public IPromise<ulong> BuyWithSoftCurrency(ICharacterData character)
        {
            var promise = new Promise<ulong>();
            var message = new BuyCharacterMessage
                              {
                                  Context = new BuyMessageContext {ItemId = character.ShopIdentifier, SoftCurrency = true}
                              };
            SendMessage<BuyCharacterMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrency(ICharacterData character)
        {
            var promise = new Promise<ulong>();
            var message = new BuyCharacterMessage
                              {
                                  Context = new BuyMessageContext {ItemId = character.ShopIdentifier, SoftCurrency = false}
                              };
            SendMessage<BuyCharacterMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrencyDismissalDiscount(ICharacterData character)
        {
            var promise = new Promise<ulong>();
            var message = new BuyCharacterMessage
                              {
                                  Context =
                                      new BuyMessageContext
                                          {ItemId = character.ShopIdentifier, SoftCurrency = false, DismissalDiscount = true}
                              };
            SendMessage<BuyCharacterMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithSoftCurrency(ISkinData skin)
        {
            var promise = new Promise<ulong>();
            var message = new BuySkinMessage
                              {Context = new BuyMessageContext {ItemId = skin.ShopIdentifier, SoftCurrency = true}};
            SendMessage<BuySkinMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrency(ISkinData skin)
        {
            var promise = new Promise<ulong>();
            var message = new BuySkinMessage
                              {Context = new BuyMessageContext {ItemId = skin.ShopIdentifier, SoftCurrency = false}};
            SendMessage<BuySkinMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        /// <summary>
        /// Aether shell packages are identified by the package Id written with the invariant
        /// culture, so the name never picks up locale formatting. The promise resolves with the raw
        /// reply Data.
        /// </summary>
        public IPromise<object> BuyWithSoftCurrency(AetherShellPackage package)
        {
            var promise = new Promise<object>();
            SendMessage(new RequestAetherShellsFromPackageMessage
                            {
                                PackageName = package.Id.ToString(CultureInfo.InvariantCulture),
                                UseSoftCurrency = true
                            }, promise);
            return promise;
        }

        public IPromise<object> BuyWithHardCurrency(AetherShellPackage package)
        {
            var promise = new Promise<object>();
            SendMessage(new RequestAetherShellsFromPackageMessage
                            {
                                PackageName = package.Id.ToString(CultureInfo.InvariantCulture),
                                UseSoftCurrency = false
                            }, promise);
            return promise;
        }

        /// <summary>
        /// Master images carry their currency flag directly on the message rather than in a
        /// BuyMessageContext. Their Id is formatted with the invariant culture.
        /// </summary>
        public IPromise<ulong> BuyWithSoftCurrency(MasterImageData masterImage)
        {
            var promise = new Promise<ulong>();
            var message = new BuyMasterImageMessage
                              {MasterImageId = masterImage.Id.ToString(CultureInfo.InvariantCulture), UseSoftCurrency = true};
            SendMessage<BuyMasterImageMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrency(MasterImageData masterImage)
        {
            var promise = new Promise<ulong>();
            var message = new BuyMasterImageMessage
                              {
                                  MasterImageId = masterImage.Id.ToString(CultureInfo.InvariantCulture),
                                  UseSoftCurrency = false
                              };
            SendMessage<BuyMasterImageMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithHardCurrency(ISkillData shell)
        {
            var promise = new Promise<ulong>();
            var message = new BuyShellMessage
                              {
                                  Context = new BuyMessageContext {ItemId = shell.Id.ToString(), SoftCurrency = false}
                              };
            SendMessage<BuyShellMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        public IPromise<ulong> BuyWithSoftCurrency(ISkillData shell)
        {
            var promise = new Promise<ulong>();
            var message = new BuyShellMessage
                              {
                                  Context = new BuyMessageContext {ItemId = shell.Id.ToString(), SoftCurrency = true}
                              };
            SendMessage<BuyShellMessage, int, ulong>(message, id => (ulong) id, promise);
            return promise;
        }

        /// <summary>
        /// Fire-and-forget: the name change is sent with id 0, and the caller gets no confirmation
        /// or error back.
        /// </summary>
        public void UpdateAccountName(string name)
        {
            SendMessageWithoutResponse(new ChangeNameMessage {Name = name});
        }

        public void CheckForLevelUp()
        {
            SendMessageWithoutResponse(new CheckForLevelUpMessage());
        }

        /// <summary>
        /// Wraps the content in a Message and sends it with id 0, which HandleMessageResponse never
        /// matches. Nothing is registered, so the response table does not grow.
        /// </summary>
        private void SendMessageWithoutResponse(object message)
        {
            CommunicationObject.SendMessage(mJsonFxSerializer.Serialize(new Message
                                                                            {
                                                                                Content = message
                                                                            }), 0);
        }

        /// <summary>
        /// Convenience overload for replies whose Data already has the promise's type. It passes an
        /// identity converter.
        /// </summary>
        private void SendMessage<TMessage, TReturnValue>(TMessage message, Promise<TReturnValue> promise)
        {
            SendMessage<TMessage, TReturnValue, TReturnValue>(message, v => v, promise);
        }

        /// <summary>
        /// Registers the response callback before sending, so a reply delivered during the
        /// SendMessage call still finds its entry.
        /// </summary>
        private void SendMessage<TMessage, TReturnMessage, TReturnValue>(TMessage message,
                                                                         Func<TReturnMessage, TReturnValue> converter,
                                                                         Promise<TReturnValue> promise)
        {
            // With three earlier tracked requests, the table holds 3 entries and this request gets
            // id 4. Because entries are never removed, ids stay unique; Dictionary.Add would throw
            // if one were reused.
            ulong id = (ulong) (mResponseDictionary.Count + 1);
            // The closure captures the promise and the converter, so the untyped string callback
            // can later complete a typed promise.
            mResponseDictionary.Add(id, response => OnSendMessageRepsonse(promise, response, converter));
            CommunicationObject.SendMessage(mJsonFxSerializer.Serialize(new Message
                                                                            {
                                                                                Content = message
                                                                            }), id);
        }

        /// <summary>
        /// Turns a raw reply into a promise result. Deserialization errors, a non-OK status, cast
        /// failures and converter errors all end in the catch blocks. Those blocks log the
        /// exception and fail the promise with it, so nothing propagates to HandleMessageResponse.
        /// </summary>
        private void OnSendMessageRepsonse<TReturnMessage, TReturnValue>(Promise<TReturnValue> promise, string response,
                                                                         Func<TReturnMessage, TReturnValue> converter)
        {
            try
            {
                MessageResponse responseMessage = mJsonFxSerializer.Deserialize<MessageResponse>(response);
                // Any status other than OK fails the promise with a SendMessageException that
                // carries the whole response, so callers can inspect the status.
                if (responseMessage.Status != MessageResponse.StatusCodes.OK)
                    throw new SendMessageException(
                        string.Format("MetaGameplayCommunicationAdapter.OnSendMessageRepsonse(): The server returned status code '{0}'.",
                                      responseMessage.Status), responseMessage);
                // Data is cast directly, so the deserializer must already have produced a
                // TReturnMessage. For example, a boxed long where an int is expected raises
                // InvalidCastException, which fails the promise.
                promise.Set(converter((TReturnMessage) responseMessage.Data));
            }
            catch (NullReferenceException e)
            {
                // Unboxing a null Data to a value type such as int throws NullReferenceException.
                // That exception is logged and passed to the promise exactly like the general case
                // below.
                Logger.Error(e.ToString());
                promise.Set(e);
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
                promise.Set(e);
            }
        }

        /// <summary>
        /// Sets both character ids and ReplacesCharacter to true. SetCharacterInLoadout sends only
        /// the new id and RemoveCharacterFromLoadout only the old one, leaving the other fields at
        /// their defaults.
        /// </summary>
        public void ReplaceCharacterInLoadout(ulong oldItem, ulong newItem)
        {
            SendMessageWithoutResponse(new SetCharacterLoadoutMessage
                                           {OldCharacterId = oldItem, NewCharacterId = newItem, ReplacesCharacter = true});
        }

        public void SetCharacterInLoadout(ulong newItem)
        {
            SendMessageWithoutResponse(new SetCharacterLoadoutMessage
                                           {NewCharacterId = newItem});
        }

        public void SetShellInLoadout(ulong newItem)
        {
            SendMessageWithoutResponse(new SetShellLoadoutMessage
                                           {NewShellId = newItem});
        }

        /// <summary>
        /// Mirrors the character version: both shell ids plus ReplacesShell to swap, only
        /// NewShellId to set, and only OldShellId to remove.
        /// </summary>
        public void ReplaceShellInLoadout(ulong oldItem, ulong newItem)
        {
            SendMessageWithoutResponse(new SetShellLoadoutMessage
                                           {OldShellId = oldItem, NewShellId = newItem, ReplacesShell = true});
        }

        public void SetShipInLoadout(ulong newItem)
        {
            SendMessageWithoutResponse(new SetShipLoadoutMessage
                                           {ShipId = newItem});
        }

        public void ReplaceShipInLoadout(ulong oldItem, ulong newItem)
        {
            SendMessageWithoutResponse(new SetShipLoadoutMessage
                                           {ShipId = newItem});
        }

        public void SetSkinForShip(ulong skin)
        {
            SendMessageWithoutResponse(new SetShipSkinLoadoutMessage
                                           {SkinId = skin});
        }

        /// <summary>
        /// Character skins name both the character and the skin, while SetSkinForShip sends only
        /// the skin id.
        /// </summary>
        public void SetSkinForCharacter(ulong character, ulong skin)
        {
            SendMessageWithoutResponse(new SetCharacterSkinLoadoutMessage {CharacterId = character, SkinId = skin});
        }

        /// <summary>
        /// Uses the two-type overload, so the reply Data must already be a
        /// ClaimMissionBonusRewardResponse.
        /// </summary>
        public IPromise<ClaimMissionBonusRewardResponse> ClaimMissionBonusShellPackage()
        {
            var promise = new Promise<ClaimMissionBonusRewardResponse>();
            SendMessage<ClaimMissionBonusRewardMessage, ClaimMissionBonusRewardResponse>(new ClaimMissionBonusRewardMessage(), promise);
            return promise;
        }

        /// <summary>
        /// The code and app key go into the message unchanged, and the promise resolves with the
        /// CouponRequestResponse taken from the reply.
        /// </summary>
        public IPromise<CouponRequestResponse> RedeemCouponCode(string couponCode, Guid couponSystemAppKey)
        {
            var promise = new Promise<CouponRequestResponse>();
            SendMessage<RedeemCouponMessage, CouponRequestResponse>(new RedeemCouponMessage{CouponCode = couponCode, CouponServiceAppKey = couponSystemAppKey}, promise);
            return promise;
        }

        /// <summary>
        /// slotIndex is sent as Slot without any range check in this method.
        /// </summary>
        public IPromise<BuyNewDailyQuestFeedback> BuyNewDailyQuest(int slotIndex)
        {
            var promise = new Promise<BuyNewDailyQuestFeedback>();
            SendMessage<BuyNewDailyQuestMessage, BuyNewDailyQuestFeedback>(new BuyNewDailyQuestMessage{Slot = slotIndex}, promise);
            return promise;
        }

        #endregion

        /// <summary>
        /// Sends only OldCharacterId, so NewCharacterId and ReplacesCharacter keep their defaults.
        /// </summary>
        public void RemoveCharacterFromLoadout(ulong oldItem)
        {
            SendMessageWithoutResponse(new SetCharacterLoadoutMessage {OldCharacterId = oldItem});
        }

        /// <summary>
        /// Sends only OldShellId, so NewShellId and ReplacesShell keep their defaults.
        /// </summary>
        public void RemoveShellFromLoadout(ulong oldItem)
        {
            SendMessageWithoutResponse(new SetShellLoadoutMessage{OldShellId = oldItem});
        }
    }
}
