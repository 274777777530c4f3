/*
 * Runs a level chosen by name, with a callback for completion.
 */
using System;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface ILevelStarter
    {
        void Run(string levelName, Action callback);
    }
}
