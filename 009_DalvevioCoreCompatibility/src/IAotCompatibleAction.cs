namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// An event without arguments as an object: Invoke calls every subscribed handler. It stands in
    /// for a C# event, whose delegate combination is not safe on ahead-of-time compiled platforms.
    /// </summary>
    public interface IAotCompatibleAction
    {
        void Invoke();

        /// <summary>
        /// Disposing the result unsubscribes the handler.
        /// </summary>
        IDisposable Subscribe(Action handler);
    }

    /// <summary>
    /// An event with one argument as an object; see IAotCompatibleAction.
    /// </summary>
    public interface IAotCompatibleAction<T>
    {
        void Invoke(T argument);

        /// <summary>
        /// Disposing the result unsubscribes the handler.
        /// </summary>
        IDisposable Subscribe(Action<T> handler);
    }
}
