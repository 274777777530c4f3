/*
 * Disposable rotation viewer that shows the next entry with a close callback.
 */
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IRotationViewer : IDisposable
    {
        void ShowNext( Action onClosed );
    }
}
