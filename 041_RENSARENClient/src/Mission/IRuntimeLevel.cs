/*
 * Level data that can be loaded with a completion callback, unloaded and disposed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System;

namespace RENSAREN.Client.Mission
{
    public interface IRuntimeLevel : ILevelData, IDisposable
    {
        void Load( Action callback );
        void Unload();
    }
}
