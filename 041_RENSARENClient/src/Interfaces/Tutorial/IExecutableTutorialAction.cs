/*
 * A tutorial action that can be executed and disposed.
 */
using System;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface IExecutableTutorialAction : IDisposable
    {
        void Execute();
    }
}
