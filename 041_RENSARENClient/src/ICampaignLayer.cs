/*
 * Contract for the campaign layer, which exposes the mission controller, meta systems, multiplayer
 * manager, random number generator, and the system and profile layers. A campaign starts from a
 * difficulty and lists of mercenary and player ids, or loads from a savegame name. Loading can
 * also take a data stream and a mercenary assignment, and returns a promise of the load result.
 * The layer also loads single battles by level name, sets the random seed and opens a loaded map
 * from a snapshot storage.
 */
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.Multiplayer;
using RENSAREN.Client.Savegames.Loading;
using Dalvevio.Core.Compatibility.Promises;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace RENSAREN.Client
{
    public interface ICampaignLayer : ILayer, IDisposable
    {
        IMissionController MissionController { get; }
        MetaSystemsContext MetaSystemsContext { get; }
        IMultiplayerManager MultiplayerManager { get; }
        ISystemLayer SystemLayer { get; }
        IProfileLayer ProfileLayer { get; }
        IRandomNumberGenerator RandomNumberGenerator { get; }
        event Action CloseVictoryWindow;

        void StartNewCampaign(int difficulty, int[] mercenaryIds, int[] playerIds);
        IPromise<LoadGameResult> LoadCampaign(string savegame);
        IPromise<LoadGameResult> LoadCampaign(string savegame, System.IO.Stream data, int[] mercenaryIds,
            int[] mercAssignment);

        void LoadBattle(string levelName);

        void SetRandomSeed(SeedPackage seed);

        bool IsInstantiated { get; }
        bool EndWindowWasOpen { get; set; }
        void OpenLoadedMap(string mapToLoad, ISavegameSnapshotStorage snapshotStorage);
    }
}
