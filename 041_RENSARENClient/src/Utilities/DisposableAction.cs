/*
 * Runs the stored action each time Dispose is called, so a using block triggers it at scope end; a
 * null action makes Dispose do nothing.
 */
using System;

namespace RENSAREN.Client.Utilities
{
    /// <summary>
    /// Executes an action when disposed.
    /// </summary>
    internal class DisposableAction : IDisposable
    {
        private readonly Action mOnDispose;

        public DisposableAction(Action onDispose)
        {
            mOnDispose = onDispose;
        }

        public void Dispose()
        {
            if (mOnDispose != null)
            {
                mOnDispose();
            }
        }
    }
}
