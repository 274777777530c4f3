/*
 * Loads scenes by name, alone or additively, and unloads them; the unload callback receives a
 * bool.
 */
using System;

namespace RENSAREN.Client.Mission
{
    public interface ISceneLoader
    {
        void Load( string levelName, Action callback );
        void LoadAdditive( string levelName, Action callback );
        void Unload( string levelName, Action<bool> callback );
    }
}
