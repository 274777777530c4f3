/*
 * Lists, creates, overwrites, deletes and loads savegames, mostly through promises. Loading comes
 * in layers: Load(name) yields the raw stream, Load(name, context) yields a loading scope, and
 * CreateLoadingScope builds one from a stream already open.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace RENSAREN.Client.Savegames
{
    [SuppressMessage( "ReSharper", "InconsistentNaming" )]
    public enum SavegameListType
    {
        /// <summary>
        /// Chooses which list PrepareSavegameList builds, for saving or for loading.
        /// </summary>
        SaveGame, LoadGame
    }

    public interface ISavegameManager
    {
        bool IsEnabled { get; }
        int MaxSavegames { get; }

        IPromise<IEnumerable<SavegameBrief>> PrepareSavegameList( SavegameListType type );
        IPromise<bool> HasSavegames();
        IPromise<Nothing> SaveAuto( SaveGameContext context, bool isLevelStart );
        IPromise<Stream> Load( string savegame );
        bool Exists( string savegame );
        string GetLatestSavegame();
        IPromise<SavegameLoadingScope> Load( string savegame, LoadGameContext context );
        SavegameLoadingScope CreateLoadingScope( string savegame, Stream input, LoadGameContext context );
        IPromise<Nothing> SaveNew( SaveGameContext context, string displayName );
        IPromise<Nothing> SaveExisting( SaveGameContext context, SavegameBrief existingSavegame );
        IPromise<Nothing> DeleteSavegame( SavegameBrief existingSavegame );
        int GetNextFreeCampaignIndex();

        SavegameBrief GetBriefFromCurrentGame( SaveGameContext context );
    }
}
