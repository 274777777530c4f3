/*
 * Stores, lists and loads game saves through an ISavegameStorage. A save is one GZip stream
 * holding a preamble, a length-prefixed UTF-16 JSON brief and a length-prefixed main data block.
 * Save writes this layout, and ReadSavegameToBrief and CreateLoadingScope read it back, picking
 * the JSON or binary deserializer from the preamble. The nested SavegameList reads storage entries
 * one after another to build a sorted brief list. Autosaves rotate over a fixed number of slots
 * per campaign, and a small metadata file keeps the next free campaign index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Profiling;
using FullSerializer;
using UnityEngine;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;
using RENSAREN.Client.Achievements;
using RENSAREN.Client.Settings;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Savegames {
    public class SavegameManager : ISavegameManager {
        /// <summary>
        /// Preambles are the UTF-16 bytes of eight-character tags, since ToBytes uses
        /// Encoding.Unicode, so each one is 16 bytes. Save always writes V2, and V1 marks saves
        /// whose main data is read as JSON.
        /// </summary>
        public static readonly byte[] PreambleV1 = ToBytes(@"JARS0001");
        public static readonly byte[] PreambleV2 = ToBytes(@"JARS0002");
        /// <summary>
        /// PreambleSize is taken from V1 only, so every entry in KnownPreambles must have the same
        /// length to pass the fixed-size read and the comparison.
        /// </summary>
        internal static readonly int PreambleSize = PreambleV1.Length;
        /// <summary>
        /// Static scratch buffers are reused by every savegame read. sDataBuffer starts at 4096
        /// bytes and is grown through ref parameters, so a larger array replaces the static field
        /// for later reads; two reads running at once would overwrite each other's data.
        /// </summary>
        private static byte[] sPreambleBuffer = new byte[PreambleSize];
        private static byte[] sDataBuffer = new byte[4096];

        /// <summary>
        /// Number of autosave slots per campaign, used by GetAutoFileNames; the constructor
        /// defaults it to 2.
        /// </summary>
        private readonly int mAutoSavesPerCampaign;
        private readonly bool mDebug;
        private readonly ISavegameHelpers mSavegameHelpers;
        private readonly bool mUseCustomSavegameUi;
        private readonly IGameplaySettings mGameplaySettings;

        private readonly ISavegameStorage mStorage;
        private IPlatform mPlatform;
        private IInputManager mInputManager;

        /// <summary>
        /// Autosave names follow "{campaignIndex}-auto-{slot}", which sAutosaveMatcher recognizes,
        /// capturing the slot number in the "id" group.
        /// </summary>
        private const string AUTOSAVE_FILENAME = @"auto";
        private const string AUTOSAVE_ID_MATCH = @"id";
        /// <summary>
        /// Campaign metadata lives under path "metadata" with extension "json", read at
        /// construction and rewritten by WriteMetaData.
        /// </summary>
        private const string META_DATA_PATH = @"metadata";
        private const string SAVE_GAME_EXTENSION = @"jar";
        private const string META_DATA_EXTENSION = @"json";

        /// <summary>
        /// Achievement data is only read and checked here, never written.
        /// </summary>
        private const string ACHIEVEMENT_DATA_PATH = @"UserData";
        private const string ACHIEVEMENT_DATA_EXTENSION = @"json";

        private static readonly byte[][] KnownPreambles = new[] {PreambleV1, PreambleV2};

        /// <summary>
        /// The pattern is unanchored and its leading dot matches any character, so a name passes
        /// when any character followed by "jar" appears anywhere in it.
        /// </summary>
        private static readonly Regex sSavegameMatcher = new Regex(string.Format(@".{0}", SAVE_GAME_EXTENSION));

        /// <summary>
        /// For "3-auto-1" the match succeeds and the "id" group holds "1", which ReadSavegame
        /// parses into AutoSaveId.
        /// </summary>
        private static readonly Regex sAutosaveMatcher =
            new Regex(string.Format(@"-{0}-(?<{1}>\d+)", AUTOSAVE_FILENAME, AUTOSAVE_ID_MATCH));

        private static readonly Regex sMetadataMatcher = new Regex(string.Format(@".{0}", META_DATA_EXTENSION));
        /// <summary>
        /// Names containing "LevelStart" belong to the level-restart save written by SaveAuto;
        /// SavegameList leaves them out of every list.
        /// </summary>
        private static readonly Regex sLevelStartMatcher = new Regex(@"LevelStart");

        /// <summary>
        /// Starts as a default instance so GetNextFreeCampaignIndex works when no metadata file
        /// exists. ReadMetaData may replace it from a storage callback.
        /// </summary>
        private SavegameManagerMetaData mMetaData = new SavegameManagerMetaData();

        /// <summary>
        /// Serves one PrepareSavegameList call. The constructor filters the storage names into a
        /// queue, ProcessNext reads them one at a time through promise callbacks, and the promise
        /// is set once the queue is empty.
        /// </summary>
        private class SavegameList {
            private readonly Promise<IEnumerable<SavegameBrief>> mCallback;
            private readonly ISavegameStorage mStorage;
            private readonly SavegameManager mSavegameManager;
            private readonly List<SavegameBrief> mSaveGames = new List<SavegameBrief>();
            private readonly List<string> mProcessList = new List<string>();

            public SavegameList(SavegameManager savegameManager, ISavegameStorage storage, SavegameListType type,
                Promise<IEnumerable<SavegameBrief>> callback) {
                mCallback = callback;
                mStorage = storage;
                mSavegameManager = savegameManager;
                // Names not matching the savegame pattern are skipped. Autosaves are skipped only
                // for SaveGame lists, and LevelStart saves are skipped for every list type.
                mStorage.GetAvailableSavegames().Then(result => {
                    foreach (var savegame in result.Value) {
                        Logger.Debug.Info(string.Format("SavegameList.foreach: {0}", savegame));
                        if (!sSavegameMatcher.IsMatch(savegame)) {
                            Logger.Debug.Info(string.Format("SavegameList savegameMatch false: {0}", savegame));
                            continue;
                        }

                        var autosaveMatch = sAutosaveMatcher.IsMatch(savegame);
                        if (type == SavegameListType.SaveGame && autosaveMatch) {
                            Logger.Debug.Info(string.Format("SavegameList autosaveMatch true: {0}", savegame));
                            continue;
                        }


                        if (sLevelStartMatcher.IsMatch(savegame)) {
                            continue;
                        }

                        mProcessList.Add(savegame);
                    }

                    // Starts the sequential chain. With an empty queue the callback fires at once
                    // with an empty list.
                    ProcessNext();
                });
            }

            /// <summary>
            /// Path of the first collected brief, or null when none has been added yet.
            /// </summary>
            private string GetLatestSavegame() {
                return mSaveGames.FirstOrDefault()?.SavegamePath;
            }

            /// <summary>
            /// Takes the head of the queue and processes it. Each read's callbacks call back into
            /// this method, so only one read is in flight at a time. Once the queue is empty, the
            /// briefs are sorted using SavegameBrief's own ordering and handed to the promise.
            /// </summary>
            private void ProcessNext() {
                if (mProcessList.Count > 0) {
                    var current = mProcessList[0];
                    mProcessList.Remove(current);
                    ProcessSavegame(current);
                } else {
                    Logger.Debug.Info("[SavegameManager] SavegameList done");
                    GC.Collect();
                    mSaveGames.Sort();
                    mCallback.Set(mSaveGames);
                }
            }

            private void ProcessSavegame(string savegame) {
                Logger.Debug.Info("[SavegameManager] SavegameList: " + savegame);
                // An exception while parsing is logged and the entry is dropped. A storage read
                // error instead adds a brief flagged IsCorruptData, so the entry still shows up.
                // Both paths continue with the next name.
                mStorage.Read(savegame, null, StorageOperationFlags.Json).Then(savegameResult => {
                    try {
                        Logger.Debug.Info("[SavegameManager] ReadSavegame: " + savegame);
                        ReadSavegame(savegame, sAutosaveMatcher.Match(savegame), savegameResult.Value);
                    }
                    catch (Exception e) {
                        Logger.Default.Warning("[SavegameManager] failed to read savegame: " + e.Message);
                    }

                    ProcessNext();
                }).OnError(exception => {
                    mSaveGames.Add(new SavegameBrief {
                        SavegamePath = savegame,
                        IsCorruptData = true
                    });

                    ProcessNext();
                });
            }

            /// <summary>
            /// The stream is disposed here in every case. A failed brief read returns without
            /// adding anything to the list.
            /// </summary>
            private void ReadSavegame(string savegame, Match autosaveMatch, Stream stream) {
                using (stream) {
                    using (var decompressor = new GZipStream(stream, CompressionMode.Decompress)) {
                        Logger.Debug.Info("[SavegameManager] Process savegame " + savegame);
                        SavegameBrief brief;
                        byte[] version;
                        if (
                                !mSavegameManager.ReadSavegameToBrief(decompressor, savegame, out brief,
                                                                      ref sPreambleBuffer, ref sDataBuffer,
                                                                      out version)) {
                            Logger.Default.Warning("[SavegameManager] ReadSavegameToBrief failed");
                            return;
                        }

                        brief.SavegamePath = savegame;

                        // Only autosave names carry a slot id; other briefs keep the default
                        // AutoSaveId.
                        if (autosaveMatch.Success) {
                            brief.AutoSaveId = int.Parse(autosaveMatch.Groups[AUTOSAVE_ID_MATCH].Value);
                        }

                        Logger.Debug.Info("[SavegameManager] Add Savegame " + savegame);
                        mSaveGames.Add(brief);
                    }
                }
            }
        }


        public int MaxSavegames { get; private set; }

        /// <summary>
        /// A null storage counts as disabled.
        /// </summary>
        public bool IsEnabled {
            get { return mStorage?.IsEnabled ?? false; }
        }



        /// <summary>
        /// ReadMetaData runs during construction, so storage must be ready here. The platform is
        /// used to show notifications when stored metadata or achievement data turns out to be
        /// corrupt.
        /// </summary>
        public SavegameManager(ISavegameStorage storage, ISavegameHelpers savegameHelpers, bool useCustomSavegameUi,
            int maxSavegames, IGameplaySettings gameplaySettings, bool debug = false, int autoSavesPerCampaign = 2, 
            IPlatform platform = null, IInputManager inputManager = null) {
            mInputManager = inputManager;
            mPlatform = platform;
            mAutoSavesPerCampaign = autoSavesPerCampaign;
            mStorage = storage;
            mDebug = debug;
            mSavegameHelpers = savegameHelpers;
            mUseCustomSavegameUi = useCustomSavegameUi;
            mGameplaySettings = gameplaySettings;
            MaxSavegames = maxSavegames;
            ReadMetaData();
        }

        /// <summary>
        /// Loads the metadata JSON only if the file exists. On a parse failure or read error it
        /// shows a platform notification and deletes the file; a parse failure also resets
        /// mMetaData to defaults. CheckUserData is called once the read has been issued, whether or
        /// not it has completed.
        /// </summary>
        private void ReadMetaData() {
            var metaDataLoadfailed = false;

            if (!mStorage.Exists(META_DATA_PATH, META_DATA_EXTENSION)) {
                return;
            }

            Logger.Debug.Info(string.Format("[{0}] load MetaData...", typeof(SavegameManager).Name));
            mStorage.Read(META_DATA_PATH, META_DATA_EXTENSION, StorageOperationFlags.Json).Then(promise => {
                Logger.Debug.Info(string.Format("[{0}] load MetaData done", typeof(SavegameManager).Name));
                using (var stream = promise.Value) {
                    using (var streamReader = new StreamReader(stream)) {
                        Logger.Debug.Info(string.Format("[{0}] parsing MetaData..", typeof(SavegameManager).Name));
                        fsData parsed;
                        var serializer = new fsSerializer();
                        if (fsJsonParser.Parse(streamReader.ReadToEnd(), out parsed).Succeeded &&
                            serializer.TryDeserialize(parsed, ref mMetaData).Succeeded) {
                            Logger.Debug.Info(string.Format("[{0}] parsing MetaData done",
                                typeof(SavegameManager).Name));
                        }
                        else {
                            Logger.Debug.Info(string.Format("[{0}] parsing MetaData failed",
                                typeof(SavegameManager).Name));
                            mPlatform.ShowNotification(PlatformError.SavegameDataCorrupted);
                            metaDataLoadfailed = true;
                            mMetaData = new SavegameManagerMetaData();
                        }

                        if (metaDataLoadfailed) {
                            mStorage.Delete(META_DATA_PATH, META_DATA_EXTENSION);
                        }
                    }
                }
            }).OnError(action => {
                mPlatform.ShowNotification(PlatformError.SavegameDataCorrupted);
                Logger.Default.Error(string.Format("{0}.{1}: Metadata file is corrupted", @"SavegameManager",
                    @"WriteMetaData"));
                mStorage.Delete(META_DATA_PATH, META_DATA_EXTENSION);
            });
            CheckUserData();
        }

        /// <summary>
        /// Checks the achievement file by parsing it into an AchievementData, which is used only
        /// for this check. A parse failure shows a notification and deletes the file; a read error
        /// shows the same notification.
        /// </summary>
        private void CheckUserData() {
            var achievementData = new AchievementData();
            var userDataCorrupted = false;

            mStorage.Read(ACHIEVEMENT_DATA_PATH, ACHIEVEMENT_DATA_EXTENSION, StorageOperationFlags.Json)
                .Then(promise => {
                    using (var stream = promise.Value) {
                        using (var streamReader = new StreamReader(stream)) {
                            var fileContent = streamReader.ReadToEnd();

                            fsData parsed;
                            var serializer = new fsSerializer();
                            if (fsJsonParser.Parse(fileContent, out parsed).Succeeded &&
                                serializer.TryDeserialize(parsed, ref achievementData).Succeeded) {
                                Logger.Default.Info("Achievement file is ok.");
                            }
                            else {
                                mPlatform.ShowNotification(PlatformError.AchievementsDataCorrupted);
                                userDataCorrupted = true;
                            }
                        }

                        if (userDataCorrupted) {
                            mStorage.Delete(ACHIEVEMENT_DATA_PATH, ACHIEVEMENT_DATA_EXTENSION);
                        }
                    }
                }).OnError(error => {
                    mPlatform.ShowNotification(PlatformError.AchievementsDataCorrupted);
                    if (userDataCorrupted) {
                        mStorage.Delete(ACHIEVEMENT_DATA_PATH, ACHIEVEMENT_DATA_EXTENSION);
                    }
                });
        }

        /// <summary>
        /// Serializes mMetaData to compact JSON in memory and hands it to storage under
        /// "metadata.json". The write is not awaited; only its errors are logged.
        /// </summary>
        private void WriteMetaData() {
            using (var codeStream = new MemoryStream())
            using (var streamWriter = new StreamWriter(codeStream)) {
                fsData metaDataFsData;
                var result = new fsSerializer().TrySerialize(mMetaData, out metaDataFsData);
                if (result.Succeeded) {
                    fsJsonPrinter.CompressedJson(metaDataFsData, streamWriter);
                }
                else {
                    Logger.Default.Error(string.Format("{0}.{1}: Error writing metadata {2}", 
                        typeof(SavegameManager).Name, "WriteMetaData", result.FormattedMessages));
                }

                // The flush moves the StreamWriter's buffered text into codeStream before the
                // stream is given to storage. Without it the stream could be empty or incomplete.
                streamWriter.Flush();
                StorageParams storageParams = new StorageParams {
                    Path = META_DATA_PATH,
                    CustomExtension = META_DATA_EXTENSION,
                    Title = "CampaignData",
                    SubTitle = "",
                    Detail = ""
                };

                mStorage.Write(storageParams, codeStream, StorageOperationFlags.Json)
                    .OnError(action => {
                        Logger.Default.Error(string.Format("{0}.{1}: Metadata file is corrupted",
                            typeof(SavegameManager).Name, "WriteMetaData"));
                    });
            }
        }

        /// <summary>
        /// Post-increment returns the current index and stores the next one. For example,
        /// NextCampaignIndex 4 returns 4 and persists 5, so once the write succeeds, indices stay
        /// unique across restarts.
        /// </summary>
        public int GetNextFreeCampaignIndex() {
            var result = mMetaData.NextCampaignIndex++;
            WriteMetaData();
            return result;
        }

        /// <summary>
        /// The SavegameList completes the returned promise. The list stays reachable through the
        /// storage callbacks it registers, so it needs no stored reference.
        /// </summary>
        public IPromise<IEnumerable<SavegameBrief>> PrepareSavegameList(SavegameListType type) {
            Logger.Debug.Info("[SavegameManager] PrepareSavegameList");
            var promise = new Promise<IEnumerable<SavegameBrief>>();
            new SavegameList(this, mStorage, type, promise);
            return promise;
        }

        /// <summary>
        /// Picks the first name in storage order, with no sorting by time. An empty storage yields
        /// the empty string.
        /// </summary>
        public string GetLatestSavegame() {
            string firstname = "";

            mStorage.GetAvailableSavegames().ContinueWith((action) => {
                var names = action as string[] ?? action.ToArray();
                if (names.Any()) {
                    return firstname = names.First();
                 }
                else {
                    return "";
                }
            });
            return firstname;
        }

        /// <summary>
        /// Counts every name storage lists, not only entries that SavegameList's filters would
        /// accept.
        /// </summary>
        public IPromise<bool> HasSavegames() {
            return mStorage.GetAvailableSavegames().ContinueWith(action => action.Any());
        }

        /// <summary>
        /// Gives a brief for the running game the same Mercenaries enrichment that briefs read from
        /// disk get.
        /// </summary>
        public SavegameBrief GetBriefFromCurrentGame(SaveGameContext context) {
            var brief = SavegameCreator.CreateBrief(context);
            ResolveMercenaryIds(brief);

            return brief;
        }

        /// <summary>
        /// Level-start saves always use the fixed "LevelStart" path and set RestartLevelSaveDone.
        /// Other autosaves follow EnableAutosave: Disabled or an unknown value returns an
        /// already-completed promise without saving.
        /// </summary>
        public IPromise<Nothing> SaveAuto(SaveGameContext context, bool isLevelStart) {
            string path = "";
            if (!isLevelStart) {
                SettingsEnabledDefinition.DefinitionType autosaveType = mGameplaySettings.EnableAutosave;
                switch (autosaveType) {
                    case SettingsEnabledDefinition.DefinitionType.Enabled:
                        path = GetNextAutoSavePath(context.MetaSystemsContext);
                        break;
                    case SettingsEnabledDefinition.DefinitionType.Disabled:
                        return new Promise<Nothing>(false).Set(new Nothing());
                    default:
                        Logger.Default.Error(string.Format("{0}.{1}(): Unkown value '{2}' for {3}",
                                                           @"SavegameManager", @"SaveAuto", mGameplaySettings.EnableAutosave,
                                                           @"EnableAutosave"));
                        return new Promise<Nothing>(false).Set(new Nothing());
                }
            }
            else {
                path = @"LevelStart";
                context.MissionInstance.GameworldInstance.RestartLevelSaveDone = true;

                // On non-Windows platforms an existing "LevelStart" entry with the "jars"
                // extension is deleted before the new save is written.
                if (Application.platform != RuntimePlatform.WindowsPlayer &&
                    Application.platform != RuntimePlatform.WindowsEditor &&
                    mStorage.Exists(path, @"jars")) {
                    mStorage.Delete(path, @"jars");
                }
            }

            var savegamePromise = Save(context, path, string.Empty);

            // When storage cannot report modification times, the current UTC time is recorded for
            // the path, so GetNextAutoSavePath can still find the oldest slot. It is recorded once
            // Save returns, not when the write completes.
            if (!mStorage.CanReadModificationTime) {
                mStorage.WriteModificationTime(DateTime.UtcNow, path);
            }

            return savegamePromise;
        }

        /// <summary>
        /// Custom saves get a fresh random name. SaveExisting overwrites the brief's path and keeps
        /// its display name.
        /// </summary>
        public IPromise<Nothing> SaveNew(SaveGameContext context, string displayName) {
            string path = GetNextCustomSavePath();
            return Save(context, path, displayName);
        }

        public IPromise<Nothing> SaveExisting(SaveGameContext context, SavegameBrief existingSavegame) {
            return Save(context, existingSavegame.SavegamePath, existingSavegame.CustomDisplayName);
        }

        public IPromise<Nothing> DeleteSavegame(SavegameBrief existingSavegame) {
            return mStorage.Delete(existingSavegame.SavegamePath);
        }

        /// <summary>
        /// Reads the header every save shares: a 16-byte preamble, a 4-byte brief length and that
        /// many bytes of UTF-16 JSON brief. Returns false on a short read, an unknown preamble or a
        /// null brief. On success the stream is positioned at the main data length prefix.
        /// </summary>
        private bool ReadSavegameToBrief(Stream decompressor, string savegame, out SavegameBrief brief,
                                          ref byte[] preambleBuffer, ref byte[] dataBuffer,
                                          out byte[] savegameVersion) {
            brief = null;

            if (ReadFully(decompressor, preambleBuffer, PreambleSize) != PreambleSize) {
                Logger.Default.Error(string.Format("Couldn't read preamble for {0}", savegame));
                savegameVersion = null;
                return false;
            }

            // The preamble is copied because preambleBuffer is shared and the next read overwrites
            // it, while the caller keeps the version to choose a deserializer.
            savegameVersion = (byte[]) preambleBuffer.Clone();
            if (!IsKnownPreamble(savegameVersion)) {
                Logger.Default.Error(string.Format("Invalid preamble for {0}", savegameVersion));
                return false;
            }

            if (ReadFully(decompressor, dataBuffer, 4) != 4) {
                Logger.Default.Error(string.Format("Couldn't read brief length for {0}", savegame));
                return false;
            }

            // BitConverter uses machine byte order, matching Save's BitConverter.GetBytes. A
            // 300-byte brief fits the 4096-byte buffer; a 6000-byte brief resizes it to 6000, and
            // the resized array reaches the caller through ref.
            var briefLength = BitConverter.ToInt32(dataBuffer, 0);

            if (dataBuffer.Length < briefLength) {
                Array.Resize(ref dataBuffer, briefLength);
            }

            if (ReadFully(decompressor, dataBuffer, briefLength) != briefLength) {
                Logger.Default.Error(string.Format("Couldn't read brief for {0}", savegame));
                return false;
            }

            var briefData = FromBytes(dataBuffer, briefLength);
            brief = (SavegameBrief)fsDefaultSerializer.Deserialize(typeof(SavegameBrief), briefData);
            if (brief != null) {
                ResolveMercenaryIds(brief);
                return true;
            }

            return false;
        }

        /// <summary>
        /// After the header, reads a second length-prefixed block with the main data. V1 saves are
        /// deserialized as JSON and all others as binary, and the resulting dictionary goes to
        /// SavegameLoader. Short reads throw LoadGameException, and the input stream is disposed
        /// whatever happens.
        /// </summary>
        public SavegameLoadingScope CreateLoadingScope(string savegame, Stream inputStream, LoadGameContext context) {
            using (inputStream) {
                using (var decompressor = new GZipStream(inputStream, CompressionMode.Decompress)) {
                    SavegameBrief brief;
                    byte[] version;
                    if (
                            !ReadSavegameToBrief(decompressor, savegame, out brief, ref sPreambleBuffer, ref sDataBuffer,
                                                 out version)) {
                        throw new LoadGameException(string.Format("Couldn't read savegame {0}", savegame));
                    }

                    if (ReadFully(decompressor, sDataBuffer, 4) != 4) {
                        throw new LoadGameException(string.Format("Couldn't read data length for {0}", savegame));
                    }

                    var dataLength = BitConverter.ToInt32(sDataBuffer, 0);
                    if (sDataBuffer.Length < dataLength) {
                        Array.Resize(ref sDataBuffer, dataLength);
                    }

                    if (ReadFully(decompressor, sDataBuffer, dataLength) != dataLength) {
                        throw new LoadGameException(string.Format("Couldn't read savegamedata for {0}", savegame));
                    }

                    object rawData;
                    using (new ProfilingScope("Savegme(Deserialize)")) {
                        ISavegameSerializer serializer;
                        if (version.SequenceEqual(PreambleV1)) {
                            serializer = new SavegameJsonSerializer();
                        }
                        else {
                            serializer = new SavegameBinarySerializer();
                        }

                        rawData = serializer.Deserialize(sDataBuffer, dataLength);
                    }

                    using (new ProfilingScope("Load game: Load")) {
                        var loader = new SavegameLoader(mSavegameHelpers, mDebug);
                        var loadResult = loader.Load(new LoadedObject((Dictionary<string, object>)rawData), context,
                                                     savegame);

                        // brief.CampaignId is used as the campaign index when rebuilding the
                        // autosave slot times.
                        if (!mStorage.CanReadModificationTime) {
                            LoadModificationTimesFromFiles(brief.CampaignId);
                        }

                        return new SavegameLoadingScope(brief, loadResult);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw, still-compressed stream; CreateLoadingScope disposes it.
        /// </summary>
        public IPromise<Stream> Load(string savegame) {
            return mStorage.Read(savegame);
        }

        public bool Exists(string savegame) {
            return mStorage.Exists(savegame, null);
        }

        /// <summary>
        /// Storage errors and exceptions thrown while building the scope both settle outerPromise
        /// with the error, so neither escapes the callback.
        /// </summary>
        public IPromise<SavegameLoadingScope> Load(string savegame, LoadGameContext context) {
            var outerPromise = new Promise<SavegameLoadingScope>(false);
            Load(savegame)
                    .Then(innerPromise => {
                        try {
                            var savegameLoadingScope = CreateLoadingScope(savegame, innerPromise.Value, context);

                            outerPromise.Set(savegameLoadingScope);
                        }
                        catch (Exception e) {
                            outerPromise.Set(e);
                        }
                    })
                    .OnError(p => outerPromise.Set(p.Error));

            return outerPromise;
        }

        /// <summary>
        /// The first slot with no modification time wins at once; otherwise the slot with the
        /// oldest time is chosen. If "3-auto-0" was saved at 10:00 and "3-auto-1" at 9:00, slot 1
        /// is picked; with no slots the empty string comes back.
        /// </summary>
        private string GetNextAutoSavePath(MetaSystemsContext metaSystemsContext) {
            using (new ProfilingScope("Autosave(GetNextAutoSavePath)")) {
                var campaignData = metaSystemsContext.CampaignEntity.GetComponent<CampaignDataComponent>();

                var autoPath = String.Empty;
                DateTime? savegameTime = null;

                foreach (var currentPath in GetAutoFileNames(campaignData.CampaignIndex)) {
                    // Get the path of oldest autosave
                    var modifiedTime = mStorage.ReadModificationTime(currentPath);

                    // If we have a valid modification time on selected platform, pick the oldest one
                    // If one of the savefiles is missing, pick it
                    if (modifiedTime != null) {
                        // The strict less-than keeps the earlier slot when two times are equal.
                        if (savegameTime == null || modifiedTime < savegameTime) {
                            savegameTime = modifiedTime;
                            autoPath = currentPath;
                        }
                    }
                    else {
                        autoPath = currentPath;
                        break;
                    }
                }

                return autoPath;
            }
        }

        /// <summary>
        /// If the savegame manager doesn't support the ordering of save games, we need to load
        /// those files to get the order, so we don't overwrite a save, which we load!
        /// </summary>
        private void LoadModificationTimesFromFiles(int campaignIndex) {
            // A read is started for each slot without waiting, so the times may be recorded after
            // this method returns.
            foreach (var autoSavePath in GetAutoFileNames(campaignIndex)) {
                // Nothing to load here
                if (!mStorage.Exists(autoSavePath)) {
                    continue;
                }

                // Read only, if the stoage can't do it
                if (mStorage.ReadModificationTime(autoSavePath) != null) {
                    continue;
                }

                mStorage.Read(autoSavePath).Then( savegameResult => {
                    using (var s = savegameResult.Value) {
                        using (var decompressor = new GZipStream(s, CompressionMode.Decompress)) {
                            SavegameBrief brief;
                            byte[] version;
                            if (
                                !ReadSavegameToBrief(decompressor, autoSavePath, out brief, ref sPreambleBuffer,
                                    ref sDataBuffer, out version)) {
                                Logger.Default.Error(string.Format(
                                    "[SavegameManager] Modification time could not be loaded from auto save game {0}",
                                    autoSavePath));
                                return;
                            }
                            // The brief's SaveTime, stamped with UtcNow by Save, becomes the
                            // slot's recorded modification time.
                            mStorage.WriteModificationTime(brief.SaveTime, autoSavePath);
                        }
                    }
                }).OnError(exception => {
                    Logger.Default.Error(string.Format("[SavegameManager] LoadModificationTimesFromFiles Error: {0}", exception.Error.Message));
                });
            }
        }

        /// <summary>
        /// For campaign 3 with two slots this yields "3-auto-0" and "3-auto-1", in slot order.
        /// </summary>
        public List<string> GetAutoFileNames(int campaignIndex) {
            var result = new List<string>();
            for (int i = 0; i < mAutoSavesPerCampaign; ++i) {
                result.Add(string.Format("{0}-{1}-{2}", campaignIndex, AUTOSAVE_FILENAME, i));
            }

            return result;
        }

        /// <summary>
        /// Tries up to a million names from Path.GetRandomFileName and returns the first one
        /// storage does not already hold. The exception is reached only if every attempt collides.
        /// </summary>
        private string GetNextCustomSavePath() {
            using (new ProfilingScope("Save(GetNextCustomSavePath)")) {
                for (int i = 0; i < 1000000; ++i) {
                    var filename = Path.GetRandomFileName();
                    if (!mStorage.Exists(filename)) {
                        return filename;
                    }
                }

                throw new Exception("Max custom saves reached!");
            }
        }

        /// <summary>
        /// Builds the savegame and stamps its display name and UTC time on the brief. It then
        /// writes the V2 preamble, the brief length and JSON brief, and the main length and binary
        /// data, all inside one GZip stream.
        /// </summary>
        private IPromise<Nothing> Save(SaveGameContext context, string filePath, string displayName) {
            using (new ProfilingScope("Savegame(Total)")) {
                ISavegame savegame;
                using (new ProfilingScope("Savegame(Create)")) {
                    var saveCreator = new SavegameCreator(mSavegameHelpers, mDebug);
                    savegame = saveCreator.Save(context);

                    // Save additional information
                    savegame.Brief.CustomDisplayName = displayName;
                    savegame.Brief.SaveTime = DateTime.UtcNow;
                }

                byte[] mainData;
                using (new ProfilingScope("Savegame(Serialize Savegame)")) {
                    mainData = new SavegameBinarySerializer().Serialize(savegame);
                }

                byte[] briefData;
                using (new ProfilingScope("Savegame(Serialize Brief")) {
                    briefData = ToBytes(fsDefaultSerializer.SerializeCompressed(savegame.Brief));
                }

                using (new ProfilingScope("Savegame(WriteToFile)")) {
                    using (var outputStream = new MemoryStream()) {
                        // leaveOpen is true so outputStream survives the compressor's disposal.
                        // Closing the compressor before the write flushes the final compressed
                        // block into outputStream.
                        using (var compressor = new GZipStream(outputStream, CompressionMode.Compress, true)) {
                            compressor.Write(PreambleV2.ToArray(), 0, PreambleV2.Length);

                            compressor.Write(BitConverter.GetBytes(briefData.Length), 0, 4);
                            compressor.Write(briefData, 0, briefData.Length);

                            compressor.Write(BitConverter.GetBytes(mainData.Length), 0, 4);
                            compressor.Write(mainData, 0, mainData.Length);
                        }

                        // Level names longer than 19 characters are cut to their first 18 plus
                        // "_", so a 25-character name becomes 19 characters. A null name stays
                        // null.
                        var imageDisplayName = savegame.Brief.LevelName?.Length > 19
                            ? savegame.Brief.LevelName.Substring(0, 18) + "_"
                            : savegame.Brief.LevelName;

                        // The title joins the campaign id with the translated progress and
                        // difficulty. The icon path points at a screenshot named after the
                        // shortened level name.
                        StorageParams storageParams = new StorageParams() {
                            Path = filePath,
                            CustomExtension = null,
                            Title = "Campaign " + savegame.Brief.CampaignId + " - " +
                                    LocalizationManager.Translate(savegame.Brief.CurrentProgress) + " - " +
                                    LocalizationManager.Translate(savegame.Brief.Difficulty),
                            SubTitle = "Playtime: " + savegame.Brief.PlayTime,
                            IconPath = String.Format("screenshots/{0}.png", imageDisplayName),
                            Detail = ""
                        };

                        return mStorage.Write(storageParams, outputStream, StorageOperationFlags.Json);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a MercenaryBrief for each id the template provider knows and skips unknown ids.
        /// Entries are appended to any already present, so calling this twice on one brief lists
        /// mercenaries twice.
        /// </summary>
        private void ResolveMercenaryIds(SavegameBrief brief) {
            foreach (var mercenaryId in brief.MercenaryIds) {
                var mercenaryBrief = ToMercenaryBrief(mercenaryId);
                if (mercenaryBrief != null) {
                    brief.Mercenaries.Add(mercenaryBrief);
                }
            }
        }

        /// <summary>
        /// The portrait path stays empty when the template lacks a CharacterDefinitionComponent;
        /// null means no template exists for that id.
        /// </summary>
        private SavegameBrief.MercenaryBrief ToMercenaryBrief(int mercenaryId) {
            EntityTemplate template;
            if (mSavegameHelpers.GetTemplateProvider<EntityTemplate>().TryGet(mercenaryId, out template)) {
                var portraitPath = string.Empty;
                var definition = template.GetComponent<CharacterDefinitionComponent>();
                if (definition != null) {
                    portraitPath = definition.PortraitPath;
                }

                return new SavegameBrief.MercenaryBrief(portraitPath);
            }

            return null;
        }

        /// <summary>
        /// Reads until count bytes are in the buffer or the stream ends, since a decompressing
        /// stream may return fewer bytes per read.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer, int count) {
            // A result below count means the stream ended early, which callers treat as a
            // truncated save.
            var totalRead = 0;
            while (totalRead < count) {
                var bytesRead = stream.Read(buffer, totalRead, count - totalRead);
                if (bytesRead <= 0) {
                    break;
                }

                totalRead += bytesRead;
            }

            return totalRead;
        }

        /// <summary>
        /// Compares byte by byte against V1 and V2; a preamble of a different length never matches.
        /// </summary>
        private static bool IsKnownPreamble(byte[] preamble) {
            foreach (var candidate in KnownPreambles) {
                if (candidate.SequenceEqual(preamble)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, two bytes per character. FromBytes must use
        /// the same encoding so briefs written by Save can be read back.
        /// </summary>
        internal static byte[] ToBytes(string data) {
            return Encoding.Unicode.GetBytes(data);
        }

        internal static String FromBytes(byte[] data, int length) {
            return Encoding.Unicode.GetString(data, 0, length);
        }
    }
}
