/*
 * Collects disposable mission resources and is itself disposable.
 */
using System;

namespace RENSAREN.Client.Mission
{
    public interface IMissionResourceManager : IDisposable
    {
        void Add( IDisposable disposableResource );
    }
}
