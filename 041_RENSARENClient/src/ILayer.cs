using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client
{
    /// <summary>
    /// Every layer is set up without blocking and torn down through Dispose.
    /// </summary>
    public interface ILayer : IDisposable
    {
        /// <summary>
        /// Initializes all systems of the layer.
        /// </summary>
        IPromise<Nothing> Instantiate();
    }
}
