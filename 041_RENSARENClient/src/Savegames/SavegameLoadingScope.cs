/*
 * Pairs a savegame brief with its load result for use in a using block. Dispose does nothing, so
 * leaving the scope releases nothing.
 */
using System;
using RENSAREN.Client.Savegames.Loading;

namespace RENSAREN.Client.Savegames
{
    public class SavegameLoadingScope : IDisposable
    {
        public LoadGameResult Result { get; }
        public SavegameBrief Brief { get; }

        public SavegameLoadingScope(SavegameBrief brief, LoadGameResult result)
        {
            Brief = brief;
            Result = result;
        }

        public void Dispose()
        {
        }
    }
}
