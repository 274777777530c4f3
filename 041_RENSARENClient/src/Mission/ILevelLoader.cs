/*
 * Loads a level from its definition and passes a LoadResult wrapping the runtime level to a
 * callback.
 */
using RENSAREN.UnityCommons.Utilities;
using System;

namespace RENSAREN.Client.Mission
{
    public interface ILevelLoader
    {
        void LoadLevel( LevelDataDefinition levelDataDefinition, Action<LoadResult<IRuntimeLevel>> callback );
    }
}
