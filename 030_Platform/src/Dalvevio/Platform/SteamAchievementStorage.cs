/*
 * Connects the game's achievement objects to Steam user stats and achievements. Each achievement
 * is addressed by its numeric Steam index, which is turned into an API name before each Steam
 * call. Initialize must run after construction to request the current stats. The result callbacks
 * registered in the constructor only log, and they arrive when SteamManager.Update pumps
 * callbacks. Plain achievements are unlocked directly, while stat-backed ones increment their
 * stat, and listeners are notified only after Steam reports the achievement as Achieved.
 */
using System.Linq;
using Dalvevio.Platform;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compatibility.Logging;
using Steamworks;
using Promises = Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform {
    internal class SteamAchievementStorage : AnAchievementStorage {
        private readonly Platform mPlatform;
        private readonly CGameID mGameID;

        private bool mEnabled;

        public override bool IsEnabled => mEnabled;

        
        public SteamAchievementStorage(Platform platform) {
            mPlatform = platform;
            // When the API is not initialised, no callbacks are registered and mGameID keeps its
            // default value.
            if (mPlatform.SteamManager.Initialized) {
                mGameID = new CGameID(SteamUtils.GetAppID());

                Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
                Callback<UserStatsStored_t>.Create(OnUserStatsStored);
                Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            }
        }

        public override IPromise<Nothing> Initialize() {
            if (mPlatform.SteamManager.Initialized) {
                // IsEnabled becomes true once the request is accepted, not when the stats arrive.
                // The returned promise resolves immediately in every case.
                if (!SteamUserStats.RequestCurrentStats()) {
                    Logger.Default.Error($"[{nameof(SteamAchievementStorage)}] RequestCurrentStats failed!");
                } else {
                    mEnabled = true;
                }
            }

            return new Promise<Nothing>().Set(new Nothing());
        }

        public override void IncrementAchievement(IAchievement achievement){
            // With no stat name, an achievement that is not yet achieved is unlocked outright, and
            // an already achieved one falls through both branches with no effect. When Steam is
            // down the state reads Unavailable, so the call reaches UnlockAchievement, which
            // returns early.
            if (GetAchievementState(achievement) != AchievementState.Achieved &&
                string.IsNullOrEmpty(achievement.SteamStatName)) {
                UnlockAchievement(achievement);
                return;
            }

            if (!string.IsNullOrEmpty(achievement.SteamStatName)) {
                var achievementName = SteamUserStats.GetAchievementName((uint) achievement.SteamAchievementId);
                // The stat is read, incremented and written back, then StoreStats sends it; for
                // example, a stat at 4 becomes 5.
                SteamUserStats.GetStat(achievement.SteamStatName, out int counter);
                counter += 1;
                SteamUserStats.SetStat(achievement.SteamStatName, counter);
                if (!SteamUserStats.StoreStats()){
                    Logger.Default.Error($"[{nameof(SteamAchievementStorage)}] Stats could not be stored: [{achievement}]");
                    return;
                }
                
                // This branch never calls SetAchievement, so listeners hear of the unlock only
                // when Steam already reports it as achieved. With MaxCount 5, counter 5 fires the
                // event, and because this branch runs on every increment, counter 6 fires it
                // again.
                if(counter >= achievement.MaxCount && GetAchievementState(achievement) == AchievementState.Achieved) {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}] Unlocked Achievement {achievementName}");
                    InvokeAchievementUnlocked(achievement);
                }
            }
        }

        public override AchievementState GetAchievementState(IAchievement achievement) {
            if (mPlatform.SteamManager.Initialized) {
                // The int id is cast to uint for the index lookup, and an empty name means no
                // achievement exists at that index.
                var achievementName = SteamUserStats.GetAchievementName((uint)achievement.SteamAchievementId);
                if (string.IsNullOrEmpty(achievementName)) {
                    Logger.Debug.Error($"[{nameof(SteamAchievementStorage)}] Achievement not found {achievement} (found no ApiName with ID {achievement.SteamAchievementId})");
                    return AchievementState.Unavailable;    
                }
                
                // A false return, unlike a false out value, means Steam does not know the name. A
                // known but locked achievement is reported as InProgress.
                if (!SteamUserStats.GetAchievement(achievementName, out bool achievementWasSet)) {
                    Logger.Debug.Error($"[{nameof(SteamAchievementStorage)}] Achievement not found {achievement} (found ApiName = {achievementName} with ID {achievement.SteamAchievementId})");
                    return AchievementState.Unavailable;
                }

                if (achievementWasSet) {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}] Achievement {achievement} is unlocked");
                    return AchievementState.Achieved;
                } else {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}] Achievement {achievement} is locked");
                    return AchievementState.InProgress;
                }
            } else {
                Logger.Debug.Error($"[{nameof(SteamAchievementStorage)}] SteamManager not initialized");
            }

            // Reached only when Steam is not initialised.
            return AchievementState.Unavailable;
        }

        public override void Dispose() {
        }

        private void UnlockAchievement(IAchievement achievement) {
            // Negative ids are rejected here, before the uint cast.
            if (achievement.SteamAchievementId < 0 || !mPlatform.SteamManager.Initialized){
                return;
            }
            
            var achievementName = SteamUserStats.GetAchievementName((uint)achievement.SteamAchievementId);
            // SetAchievement only changes the local state and StoreStats sends it. If either
            // fails, the error is logged and no event is raised.
            if (!SteamUserStats.SetAchievement(achievementName)){
                Logger.Default.Error($"[{nameof(SteamAchievementStorage)}] Achievement could not be set: [{achievement}]");
                return;
            }
            if (!SteamUserStats.StoreStats()){
                Logger.Default.Error($"[{nameof(SteamAchievementStorage)}] Stats could not be stored: [{achievement}]");
                return;
            }
            
            // The event fires only after re-reading the state and seeing Achieved.
            if (GetAchievementState(achievement) == AchievementState.Achieved) {
                Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}] Unlocked Achievement {achievementName}");
                InvokeAchievementUnlocked(achievement);
            }
        }

        private void OnAchievementStored(UserAchievementStored_t callback) {
            // Callbacks for other app ids are ignored. A zero max progress marks a full unlock,
            // while any other value is a progress update with its current and max values.
            if ((ulong) mGameID == callback.m_nGameID) {
                if (callback.m_nMaxProgress == 0) {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}][Callback] Achievement {callback.m_rgchAchievementName} stored");
                } else {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}][Callback] Achievement {callback.m_rgchAchievementName} progress callback, ({callback.m_nCurProgress},{callback.m_nMaxProgress}) stored");
                }
            }
        }

        private void OnUserStatsReceived(UserStatsReceived_t pCallback) {
            if ((ulong) mGameID == pCallback.m_nGameID) {
                if (EResult.k_EResultOK == pCallback.m_eResult) {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}][Callback] Received stats and achievements from Steam");
                } else {
                    Logger.Default.Error($"[{nameof(SteamAchievementStorage)}][Callback] RequestStats - failed, " + pCallback.m_eResult);
                }
            }
        }
        
        private void OnUserStatsStored(UserStatsStored_t pCallback) {
            if ((ulong) mGameID == pCallback.m_nGameID) {
                if (EResult.k_EResultOK == pCallback.m_eResult) {
                    Logger.Debug.Info($"[{nameof(SteamAchievementStorage)}][Callback] StoreStats - success");
                } else if (EResult.k_EResultInvalidParam == pCallback.m_eResult) {
                    Logger.Default.Error($"[{nameof(SteamAchievementStorage)}][Callback] StoreStats - some failed to validate");
                    
                    //Fake an UserStatReceived_t Callback to update Achievement States if steam returns not ok (Invalid Param is not the worst case)
                    UserStatsReceived_t callback = new UserStatsReceived_t {
                        m_eResult = EResult.k_EResultOK,
                        m_nGameID = (ulong) mGameID
                    };
                    // The synthetic callback carries mGameID, so it passes the game-id filter in
                    // OnUserStatsReceived. Results other than OK and InvalidParam are only logged.
                    OnUserStatsReceived(callback);
                } else {
                    Logger.Default.Error($"[{nameof(SteamAchievementStorage)}][Callback] StoreStats - failed, " + pCallback.m_eResult);
                }
            }
        }
    }
}
