/*
 * Tracks achievement progress. The constructor creates one object per achievement and registers
 * each one not yet achieved with the event system. It also hands those missing ones to a meta
 * achievement, MercenaryAchievement, which is incremented once none remain missing. Unlock
 * notifications from the achievement storage drive that bookkeeping through OnAchievementUnlocked.
 * Load and Save keep per-achievement snapshots in a JSON savegame file, keyed by each
 * achievement's runtime type, and both work on the list the constructor fills, so they must run
 * after it. When the storage reports itself disabled, the list stays empty and no snapshots are
 * loaded or saved.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using FullSerializer;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Achievements
{
    /// <summary>
    /// Achievement system implementation.
    /// </summary>
    class AchievementSystem : IAchievementSystem
    {
        /// <summary>
        /// Every tracked achievement, each type added once, which keeps the runtime type usable as
        /// the snapshot key in Load and Save.
        /// </summary>
        private readonly List<AnAchievement> mAchievements;
        /// <summary>
        /// Meta achievement kept outside mAchievements, so it is never registered for events and
        /// never snapshotted; it stays null when the storage is disabled.
        /// </summary>
        private readonly MercenaryAchievement mMercenaryAchievement;

        /// <summary>
        /// Persisted data. Load replaces it, and Save refills its snapshot map from the live
        /// achievements before serializing.
        /// </summary>
        private AchievementData mAchievementData;

        private readonly ISavegameStorage mSavegameStorage;
        private readonly IEventSystem mEventSystem;
        private readonly IAchievementStorage mAchievementStorage;

        private IPlatform mPlatform;

        /// <summary>
        /// The same name and extension serve Load's existence check, Load's read and Save's write,
        /// so the three must stay identical for saved progress to be found again.
        /// </summary>
        private const string ACHIEVEMENT_DATA_PATH = "UserData";
        private const string ACHIEVEMENT_DATA_EXTENSION = "json";

        /// <summary>
        /// Initializes a new instance of the <see cref="AchievementSystem"/> class.
        /// </summary>
        public AchievementSystem(ISavegameStorage savegameStorage, IEventSystem eventSystem, IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData, IPlatform platform)
        {
            // Both objects are created before the disabled check, so Load and Save still have a
            // list and a data object to work on after an early return.
            this.mAchievements = new List<AnAchievement>();
            this.mAchievementData = new AchievementData();

            mSavegameStorage = savegameStorage;
            mEventSystem = eventSystem;
            mAchievementStorage = achievementStorage;
            mPlatform = platform;

            // The early return skips the unlock subscription and all registration, leaving
            // mAchievements empty.
            if (!mAchievementStorage.IsEnabled) {
                Logger.Default.Warning("Achievements are disabled!");
                return;
            }

            // Without this subscription, unlocked achievements would stay registered and the meta
            // achievement's missing list would never shrink.
            mAchievementStorage.AchievementUnlocked += OnAchievementUnlocked;
            mMercenaryAchievement = new MercenaryAchievement(mAchievementStorage, missionController, multiplayerManager, gameData);

            // Every achievement receives the same four services; an achievement added to this list
            // is registered, snapshotted and counted toward the meta achievement by the code
            // below.
            mAchievements.Add(new EscapedAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TheFrenchGirlAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TheRebelAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new RebelGroundsAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BlissedGroundsAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BackAtTheCastleAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TriumphAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new LordOfWarAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new FirstBloodAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TheMercsLostClothesAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new RaaaagggeeAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new ItsDullYouTwitAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BlueRajaAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new WaterSaverAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new PeopleSaverAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BlissSaverAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TeamPlayerAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new AlienAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new WithAFewGoodFriendsAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new MasterRagerAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TheGoodGuyAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BlissedAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new ConvoyAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new WayOfTheRubberduckAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new GuardKillerAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new BlackKillerAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new ModderAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new CrafterAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new RebelLeaderAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new HardGuyAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new DontHitYourselfAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new SmallTeamAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));
            mAchievements.Add(new TouristAchievement(mAchievementStorage, missionController, multiplayerManager, gameData));

            // Only achievements not yet Achieved are registered and listed as missing, so achieved
            // ones receive no further events.
            foreach (var ach in mAchievements)
            {
                if (mAchievementStorage.GetAchievementState(ach) != AchievementState.Achieved)
                {
                    mMercenaryAchievement.MissingAchievements.Add(ach);
                    mEventSystem.Register(ach);
                }
            }

            // Example: if all 33 achievements are already achieved, nothing was added, the count
            // is 0 and the meta achievement is incremented at startup. Otherwise
            // OnAchievementUnlocked does this when the last missing one is removed.
            if (mMercenaryAchievement.MissingAchievements.Count == 0)
            {
                mAchievementStorage.IncrementAchievement(mMercenaryAchievement);
            }
        }

        /// <summary>
        /// Unsubscribes from the storage, then unregisters and disposes every tracked achievement,
        /// including those already unregistered on unlock. It clears the list, so a later Save
        /// writes no snapshots.
        /// </summary>
        public void Dispose()
        {
            mAchievementStorage.AchievementUnlocked -= OnAchievementUnlocked;

            foreach (var ach in mAchievements)
            {
                mEventSystem.Unregister(ach);
                ach.Dispose();
            }

            mAchievements.Clear();
        }

        /// <summary>
        /// Loads the achievement data.
        /// </summary>
        public void Load()
        {
            // With no save file, the data starts empty and no snapshot is applied, so each
            // achievement keeps its constructed state.
            if (!mSavegameStorage.Exists(ACHIEVEMENT_DATA_PATH, ACHIEVEMENT_DATA_EXTENSION))
            {
                mAchievementData = new AchievementData();
                return;
            }

            Logger.Debug.Info(string.Format("[{0}] load AchievementData...", typeof(AchievementSystem).Name));
            // The read is asynchronous: mAchievementData and the snapshots change only when this
            // callback runs, and failures of the read promise go to the OnError handler below.
            mSavegameStorage.Read(ACHIEVEMENT_DATA_PATH, ACHIEVEMENT_DATA_EXTENSION).Then((promise) =>
            {
                Logger.Debug.Info(string.Format("[{0}] load AchievementData done", typeof(AchievementSystem).Name));
                // Disposing the promise's stream here also closes it for the reader built on top
                // of it.
                using (Stream fileStream = promise.Value)
                {
                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        Logger.Debug.Info(string.Format("[{0}] parsing AchievementData..", typeof(AchievementSystem).Name));

                        string json = reader.ReadToEnd();
                        fsData fsData;
                        fsSerializer fsSerializer = new fsSerializer();

                        // Parsing turns the text into an fsData tree; TryDeserialize then fills
                        // mAchievementData through the ref argument.
                        if (fsJsonParser.Parse(json, out fsData).Succeeded)
                        {
                            if (fsSerializer.TryDeserialize(fsData, ref mAchievementData).Succeeded)
                            {
                                Logger.Debug.Info(string.Format("[{0}] parsing AchievementData success", typeof(AchievementSystem).Name));

                                // Snapshots are looked up by runtime type, the same key Save
                                // writes; an achievement without a saved entry keeps its current
                                // state.
                                foreach (var ach in this.mAchievements)
                                {
                                    if (mAchievementData.AchievementSnapshots.ContainsKey(ach.GetType()))
                                    {
                                        ach.ApplySnapshot(mAchievementData.AchievementSnapshots[ach.GetType()]);
                                    }
                                }

                                return;
                            }
                        }
                        else
                        {
                            // When the JSON cannot be parsed, the data is reset to empty, so the
                            // next Save starts from an empty object.
                            mAchievementData = new AchievementData();
                            Logger.Debug.Info(string.Format("[{0}] parsing AchievementData failed", typeof(AchievementSystem).Name));
                        }
                    }
                }
            }).OnError((error) =>
            {
                // Only logs; mAchievementData and the achievements keep whatever state they had
                // before Load.
                Logger.Debug.Info(string.Format("[{0}] AchievementData is corrupted", typeof(AchievementSystem).Name));
            });
        }

        /// <summary>
        /// Saves the achievement data.
        /// </summary>
        public void Save()
        {
            // Clearing first means each Save writes only the current snapshots and adds each type
            // key at most once, however often Save is called.
            mAchievementData.AchievementSnapshots.Clear();

            foreach (var ach in this.mAchievements)
            {
                var snap = ach.GetSnapshot();
                // An achievement whose GetSnapshot returns null gets no entry, so Load leaves that
                // achievement untouched.
                if (snap != null)
                {
                    mAchievementData.AchievementSnapshots.Add(ach.GetType(), snap);
                }
            }

            // The JSON is built in memory and then handed to savegame storage as a stream.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(memoryStream))
                {
                    fsSerializer fsSerializer = new fsSerializer();
                    fsData fsData;
                    fsResult fsResult = fsSerializer.TrySerialize(mAchievementData, out fsData);
                    if (fsResult.Succeeded)
                    {
                        // Writes the serialized tree as compact JSON text into the writer's
                        // buffer.
                        fsJsonPrinter.CompressedJson(fsData, writer);
                    }
                    else
                    {
                        Logger.Default.Error(string.Format("{0}.{1}: Error writing AchievementData {2}", typeof(AchievementSystem).Name, "Save", fsResult.FormattedMessages));
                    }

                    // Flush moves the writer's buffered text into memoryStream before the stream
                    // is passed to Write; without it, the tail of the JSON could be missing.
                    writer.Flush();

                    // Title reuses the path constant, and SubTitle and Detail are left empty.
                    var sParams = new StorageParams()
                    {
                        Path = ACHIEVEMENT_DATA_PATH,
                        CustomExtension = ACHIEVEMENT_DATA_EXTENSION,
                        Title = ACHIEVEMENT_DATA_PATH,
                        SubTitle = "",
                        Detail = ""
                    };

                    // Write errors are only logged.
                    mSavegameStorage.Write(sParams, memoryStream).OnError((error) =>
                    {
                        Logger.Debug.Info(string.Format("[{0}] AchievementData is corrupted", typeof(AchievementSystem).Name));
                    });
                }
            }
        }

        /// <summary>
        /// Raised by the storage on unlock. It stops event delivery to the achievement and, if that
        /// achievement was still missing, removes it. When the removal empties the list, it
        /// increments the meta achievement.
        /// </summary>
        private void OnAchievementUnlocked(IAchievement achievement)
        {
            // Precondition: the storage reports AnAchievement instances; any other IAchievement
            // type throws InvalidCastException here.
            var ach = (AnAchievement)achievement;
            mEventSystem.Unregister(ach);

            // The Contains guard makes a repeated unlock of the same achievement leave the list
            // unchanged. Example: with three missing, unlocking one achievement twice leaves two,
            // so the meta increment still happens only once, after the last removal.
            if (mMercenaryAchievement.MissingAchievements.Contains(ach))
            {
                mMercenaryAchievement.MissingAchievements.Remove(ach);

                if (mMercenaryAchievement.MissingAchievements.Count == 0)
                {
                    mAchievementStorage.IncrementAchievement(mMercenaryAchievement);
                }
            }
        }
    }
}
