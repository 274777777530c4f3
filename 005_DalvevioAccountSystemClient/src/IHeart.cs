namespace Dalvevio.AccountSystem.Client
{
    using System;

    /// <summary>
    /// Keeps a session alive; disposing it stops the keep-alive.
    /// </summary>
    internal interface IHeart : IDisposable
    {
    }
}
