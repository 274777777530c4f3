/*
 * Loads a level from its definition and hands the outcome to a callback as a LoadResult.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface ILevelLoader
    {
        void LoadLevel(LevelDataDefinition levelDataDefinition, Action<LoadResult<ILevel>> callback);
    }
}
