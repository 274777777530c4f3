/*
 * Adapts an account-system service to the client's login, display-name, player-info and currency
 * calls. Each login path starts an "AccountService.Login" timing scope and forwards the service's
 * session promise through OnSessionReceived. That method stores the session, stops the timing,
 * notifies the injected callback, reports the login to tracking, starts push-notification
 * registration and sends the session hash to the game server. Members that read mSession directly
 * (GetIdentity, SessionHash, SetDisplayName, PurchaseService, SpendCliffChips) dereference the
 * stored session, so they rely on a completed login. Player-info queries request six named
 * properties and turn their string values into PlayerInfo fields, keyed per identity as promises
 * holding either the info or the service's error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.AccountSystem;
using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Client.DTOs;
using Dalvevio.AccountSystem.Client.PromiseCaches;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Facebook.Core;
using JsonFx.Json;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Logging;
using PlayerInfo = RENSAREN.Client.Interfaces.PlayerInfo;

namespace RENSAREN.Client.AccountSystem
{
    public class AccountSystemServiceAdapter : IAccountSystemCommunication, IDisplayNameResolver
    {
        private readonly IFacebookProvider mFacebookProvider;
        private readonly IAccountSystemService mService;
        /// <summary>
        /// The only mutable field: null until OnSessionReceived first runs and replaced by each
        /// later login; Logout leaves it assigned.
        /// </summary>
        private IAccountSystemSession mSession;
        private readonly IAPlayContainment mAPlayContainment;
        private readonly IGamingPlatformDataProvider mGamingPlatformDataProvider;
        private readonly IDeviceIdentifier mDeviceIdentifier;
        /// <summary>
        /// Invoked with every received session, after the session is stored and before tracking,
        /// push registration and the game-server login.
        /// </summary>
        private readonly Action<IAccountSystemSession> mOnAccountSystemSessionReceived;
        private readonly IPushNotificationClient mPushNotificationClient;
        private readonly IPlatformSpecificDatamining mTracking;
        private readonly IInstrumentation mInstrumentation;

        /// <summary>
        /// Convenience constructor that passes NotSupportedFacebookProvider and NullDatamining in
        /// place of a Facebook provider and platform tracking, so LoginWithFacebook and login
        /// tracking go through those substitutes.
        /// </summary>
        public AccountSystemServiceAdapter(IAccountSystemService service, IAPlayContainment aPlayContainment, IGamingPlatformDataProvider gamingPlatformDataProvider, IDeviceIdentifier deviceIdentifier, Action<IAccountSystemSession> onAccountSystemSessionReceived, IPushNotificationClient pushNotificationClient, IInstrumentation instrumentation)
            : this(service, aPlayContainment, gamingPlatformDataProvider, deviceIdentifier, onAccountSystemSessionReceived, pushNotificationClient, new NotSupportedFacebookProvider(), new NullDatamining(), instrumentation)
        {
        }

        public AccountSystemServiceAdapter(IAccountSystemService service, IAPlayContainment aPlayContainment, IGamingPlatformDataProvider gamingPlatformDataProvider, IDeviceIdentifier deviceIdentifier, Action<IAccountSystemSession> onAccountSystemSessionReceived, IPushNotificationClient pushNotificationClient, IFacebookProvider facebookProvider, IPlatformSpecificDatamining tracking, IInstrumentation instrumentation)
        {
            mFacebookProvider = facebookProvider;
            mTracking = tracking;
            mInstrumentation = instrumentation;
            mService = service;
            mAPlayContainment = aPlayContainment;
            mGamingPlatformDataProvider = gamingPlatformDataProvider;
            mDeviceIdentifier = deviceIdentifier;
            mOnAccountSystemSessionReceived = onAccountSystemSessionReceived;
            mPushNotificationClient = pushNotificationClient;
        }

        /// <summary>
        /// ForwardTo maps the restored session through OnSessionReceived, so the returned bool
        /// promise carries that method's true result once the session arrives.
        /// </summary>
        public IPromise<bool> LoginWithSessionHash(Guid sessionHash)
        {
            mInstrumentation.StartTimeScope("AccountService.Login");
            return mService.RestoreSession(sessionHash).ForwardTo(new Promise<bool>(false), OnSessionReceived);
        }

        public IPromise<bool> Login(string email, string password)
        {
            mInstrumentation.StartTimeScope("AccountService.Login");
            return mService.LoginWithCredentials(email, password).ForwardTo(new Promise<bool>(false), OnSessionReceived);
        }

        public IPromise<bool> LoginWithFacebook()
        {
            // Created here and returned right away; it receives OnSessionReceived's result only
            // after both the Facebook login and the account-service login have completed.
            var loginPromise = new Promise<bool>(false);
            var loginTimeWatcher = mInstrumentation.StartTimeScope("Facebook.Login");
            mFacebookProvider.Login()
                .FollowedBy(t =>
                {
                    // Disposing the Facebook timing scope before starting the account-service
                    // scope keeps the two timings from overlapping; t is the Facebook login result
                    // handed to the service.
                    loginTimeWatcher.Dispose();
                    mInstrumentation.StartTimeScope("AccountService.Login");
                    return mService.LoginWithFacebook(t);
                }
                , loginPromise, OnSessionReceived);

            return loginPromise;
        }

        public IPromise<bool> AuthenticateAndLoginSteam(string ticket)
        {
            // Direct cast: if a provider that is not an ISteamDataProvider was injected, an
            // InvalidCastException is thrown synchronously instead of a failed promise being
            // returned.
            ISteamDataProvider dataProvider = (ISteamDataProvider) mGamingPlatformDataProvider;

            mInstrumentation.StartTimeScope("AccountService.Login");
            return mService.LoginWithSteam(ticket, dataProvider.GetPersonaName()).ForwardTo(new Promise<bool>(false), OnSessionReceived);
        }

        // By using the session to fetch the display name, we only get the current display name
        public IPromise<string> GetDisplayName()
        {
            // Throws synchronously without a session, unlike GetBalance, which returns an
            // already-failed promise.
            if(mSession == null) throw new InvalidOperationException("GetDisplayName() is only available when logged in.");

            Promise<string> displayNamePromise = new Promise<string>();
            // Resolves the session's identity first, then chains into the Guid overload; the i =>
            // i mapping passes the resolved name into displayNamePromise unchanged.
            mSession.GetIdentity().FollowedBy(GetDisplayName, displayNamePromise, 
                i => i);

            return
                displayNamePromise;
        }

        public IPromise<string> GetDisplayName(Guid identityId)
        {
            return mService.GetDisplayName(identityId);
        }

        public IPromise<bool> SetDisplayName(string displayName)
        {
            // Resolves true only when the name returned by the session equals the requested one
            // under ordinal string equality; if the service returns an altered name, the result is
            // false.
            return mSession.SetDisplayName(displayName).ForwardTo(new Promise<bool>(false),
                name => name == displayName);
        }

        public Promise<Dictionary<Guid, IPromise<PlayerInfo>>> SearchForPlayer(string displayName)
        {
            // These six property keys must match the names read in CreatePlayerInfo; a key the
            // service does not return ends up as the field's default value.
            return mService.SearchByPlayer(displayName, new[] {"MasterImage", "DisplayName", "Level", "LeaguePoints", "LeaguePointsDate", "EloScore"})
                .ForwardTo(multiplePlayerInfos => ToDictionaryWithIds(multiplePlayerInfos));
        }

        public IInAppPurchaseService PurchaseService
        {
            get { return mSession.PurchaseService; }
        }

        public IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> GetPlayerInfos(IEnumerable<Guid> identityIds)
        {
            var promise = new Promise<Dictionary<Guid, IPromise<PlayerInfo>>>(false);
            mService.GetPlayerInfo(identityIds, new[] { "MasterImage", "DisplayName", "Level", "LeaguePoints", "LeaguePointsDate", "EloScore" })
                .ForwardTo(promise, infos => ToDictionaryWithIds(infos));
            return promise;
        }

        public IPromise<PlayerInfo> GetPlayerInfos(Guid identity)
        {
            return mService.GetPlayerInfo(new[] { identity }, new []
                {"MasterImage", "DisplayName", "Level", "LeaguePoints", "LeaguePointsDate", "EloScore" })
                .ForwardTo(infos => ConvertSinglePlayerInfo(infos, identity));
        }

        /// <summary>
        /// Rethrows the error reported for this identity inside the conversion, so the resulting
        /// promise takes that error instead of a PlayerInfo.
        /// </summary>
        private PlayerInfo ConvertSinglePlayerInfo(MultiplePlayerInfos infos, Guid identity)
        {
            // With no matching error, FirstOrDefault yields the default pair whose Value is null,
            // so a null Value means this identity succeeded.
            var error = infos.Errors.FirstOrDefaultAotCompatible(kvp => kvp.Key == identity);
            if (error.Value != null) throw error.Value;

            // CreatePlayerInfo uses Single on PlayerInfos, so an identity that has neither an
            // error nor an entry makes the conversion throw InvalidOperationException.
            return CreatePlayerInfo(infos, identity);
        }

        public IPromise<int> GetBalance()
        {
            if (mSession != null)
            {
                return mSession.GetBalance().ForwardTo(result => result.Balance);
            }
            else return new Promise<int>(false).Set(new InvalidOperationException("No session, can't use GetBalance()"));
        }

        private Dictionary<Guid, IPromise<PlayerInfo>> ToDictionaryWithIds(MultiplePlayerInfos multiplePlayerInfos)
        {
            // Successful identities map to promises resolved with their info and failed ones to
            // promises resolved with their error. An identity listed twice, or in both lists,
            // makes Dictionary.Add throw ArgumentException.
            var result = new Dictionary<Guid, IPromise<PlayerInfo>>(new AotCompatibleComparer<Guid>());

            foreach (var p in multiplePlayerInfos.PlayerInfos)
            {
                var info = CreatePlayerInfo(multiplePlayerInfos, p.IdentityHash);
                result.Add(p.IdentityHash, new Promise<PlayerInfo>().Set(info));
            }

            foreach (var e in multiplePlayerInfos.Errors)
            {
                result.Add(e.Key, new Promise<PlayerInfo>(false).Set(e.Value));
            }

            return result;
        }

        private PlayerInfo CreatePlayerInfo(MultiplePlayerInfos multiplePlayerInfos, Guid identityHash)
        {
            // Each field is converted from its string value; a missing property gives the type's
            // default (0 for numbers, null for the name, DateTime.MinValue for the date). A
            // non-numeric value makes int.Parse or long.Parse throw FormatException out of the
            // conversion.
            return new PlayerInfo
            {
                AvatarImage = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "MasterImage", long.Parse),
                DisplayName = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "DisplayName", s => s),
                PlayerLevel = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "Level", int.Parse),
                LeaguePoints = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "LeaguePoints", int.Parse),
                LeaguePointsDate = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "LeaguePointsDate", ParseUtcDate),
                EloScore = FetchPropertyFromPlayerInfo(identityHash, multiplePlayerInfos, "EloScore", int.Parse),
            };
        }

        // The backend will not tag the specified date as UTC, so we need to specify this manually.
        static DateTime ParseUtcDate(string input)
        {
            // DateTime.Parse reads the string with the current culture; the rebuild copies year
            // through second only, so a parsed time of 14:30:15.750 becomes 14:30:15 with Kind set
            // to Utc and the fraction dropped.
            var date = DateTime.Parse(input);
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, DateTimeKind.Utc);
        }

        /// <summary>
        /// Returns default(T) without calling the converter when the property is absent, so
        /// converters never receive null.
        /// </summary>
        private T FetchPropertyFromPlayerInfo<T>(Guid identityId, MultiplePlayerInfos p, string propertyName, Func<string, T> converter)
        {
            var property = ExtractProperty(identityId, p, propertyName);
            if (property == null)
            {
                return default(T);
            }

            return converter(property);
        }

        /// <summary>
        /// The third parameter carries whichever property name is requested, not only the image
        /// key.
        /// </summary>
        private string ExtractProperty(Guid identityId, MultiplePlayerInfos p, string masterimage)
        {
            // Single throws if the identity is absent from PlayerInfos or appears more than once.
            var thisPlayerInfo = p.PlayerInfos.Single(i => i.IdentityHash == identityId);
            if(thisPlayerInfo.GameSpecificInfo == null) return null;

            // SingleOrDefault returns null for a missing key but throws if the same key appears
            // more than once.
            var playerInfo = thisPlayerInfo.GameSpecificInfo.SingleOrDefault(k => k.Key == masterimage);

            return playerInfo == null ? null : playerInfo.Value;
        }

        private bool OnSessionReceived(IAccountSystemSession session)
        {
            // The session must be stored before the callback and GetIdentity run, since
            // GetIdentity reads mSession; the true returned at the end becomes the login promise's
            // value.
            mInstrumentation.StopTimeScope("AccountService.Login");
            mSession = session;
            mOnAccountSystemSessionReceived(session);

            // Fire-and-forget: the identity is reported to tracking once it resolves, and login
            // completion does not wait for it.
            GetIdentity().Then(i => mTracking.UserLoggedIn(i.Value.ToString()));

            // The catch covers only exceptions thrown synchronously while starting push setup;
            // asynchronous failures reach the reportError and OnError handlers. In neither case
            // does a push failure fail the login.
            try
            {
                mInstrumentation.StartTimeScope("PushNotifications.Initialize");
                var pushInitialized = mPushNotificationClient.InitializePushToken();
                Action<IPromise<string>> registerDeviceForPushNotifications = p =>
                {
                    mInstrumentation.StopTimeScope("PushNotifications.Initialize");
                    Logger.Info("DeviceId: {0}", mDeviceIdentifier.DeviceId);
                    mInstrumentation.StartTimeScope("PushNotifications.RegisterDevice");
                    // Registers this device's identifier together with the push token that the
                    // initialization promise resolved to.
                    session.RegisterDeviceForPush(mDeviceIdentifier.DeviceId, p.Value).Then(
                        pi =>
                        {
                            mInstrumentation.StopTimeScope("PushNotifications.RegisterDevice");
                            Logger.Info("AccountSystemServiceAdapter.OnSessionReceived(): Registered device for PushNotifications");
                        }).OnError(pi =>
                        {
                            mInstrumentation.StopTimeScope("PushNotifications.RegisterDevice");
                            Logger.Warning(
                                "AccountSystemServiceAdapter.OnSessionReceived(): Registering Device for PushNotifications failed with exception: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
                                pi.Error.GetType(), pi.Error.Message, pi.Error.StackTrace);
                        });

                };
                Action<IPromise<string>> reportError = p =>
                {
                    mInstrumentation.StopTimeScope("PushNotifications.Initialize");
                    Logger.Warning(
                        "AccountSystemServiceAdapter.OnSessionReceived(): An exception occured while initializing push token: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
                        p.Error.GetType(), p.Error.Message, p.Error.StackTrace);
                };
                // Exactly one handler stops the "PushNotifications.Initialize" scope, depending on
                // whether token initialization succeeds or fails.
                pushInitialized.Then(registerDeviceForPushNotifications).OnError(reportError);
            }
            catch (Exception pushNotificationInitializeException)
            {
                Logger.Error(
                    "AccountSystemServiceAdapter.OnSessionReceived(): An exception occured while registering device for push: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
                    pushNotificationInitializeException.GetType(), pushNotificationInitializeException.Message, pushNotificationInitializeException.StackTrace);
            }

            // Runs whether or not push setup succeeded; the "GameServer.Login" timing scope it
            // opens is not stopped in this class.
            SendLoginToGameServer();
            return true;
        }

        private void SendLoginToGameServer()
        {
            mInstrumentation.StartTimeScope("GameServer.Login");
            // Reads the session assigned earlier in OnSessionReceived and passes its hash as a
            // string.
            mAPlayContainment.GameClientCommunicationAdapter.Login(mSession.SessionHash.ToString());
        }

        public IPromise<DalvevioRegisterResult> Register(string tag, string password, string email)
        {
            // The service takes email, password and tag, in a different order from this method's
            // parameters.
            return mService.RegisterCredentials(email, password, tag);
        }

        public void Logout()
        {
            if(mSession == null) return; // Already logged out
            mSession.Logout();
        }

        public IPromise<bool> MobileLogin()
        {
            mInstrumentation.StartTimeScope("AccountService.Login");
            // The device identifier object itself is handed to the service as the mobile login
            // credential.
            return mService.LoginWithMobile(mDeviceIdentifier).ForwardTo(new Promise<bool>(false), OnSessionReceived);
        }

        /// <summary>
        /// Never fails: on error it logs and resolves with the placeholder "&lt;Unavailable&gt;",
        /// so callers always receive a string.
        /// </summary>
        public IPromise<string> ResolveName(Guid identityId)
        {
            var resultPromise = new Promise<string>();

            GetDisplayName(identityId).Then(p=> resultPromise.Set(p.Value)).OnError(p =>
            {
                Logger.Error("Could not resolve display name for identity {0}", identityId);
                resultPromise.Set("<Unavailable>");
            });

            return resultPromise;
        }

        public IPromise<bool> CacheDisplayNames(IEnumerable<Guid> identityIds)
        {
            // Any successful result from the service is mapped to true; its contents are
            // discarded.
            return mService.CacheMultipleDisplayNames(identityIds).ForwardTo(new Promise<bool>(),
                r => true);
        }

        public IPromise<Guid> GetIdentity()
        {
            // Dereferences the stored session, so it depends on a completed login, and
            // OnSessionReceived calls it only after assigning mSession.
            return mSession.GetIdentity();
        }

        public Guid SessionHash
        {
            get { return mSession.SessionHash; }
        }

        public IPromise<CliffChipsResult> SpendCliffChips(int amount, string comment)
        {
            // Delegates the spend and its comment to the session; no check on amount is made here.
            return mSession.SpendCliffChips(amount, comment);
        }

        public IPromise<bool> ContainsBadWords(string text)
        {
            return mService.HasForbiddenWords(text);
        }
    }
}
