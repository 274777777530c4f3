using System;

namespace Dalvevio.Unity.Timelines.Interfaces.Debugging {
    public interface IDebugEventStream {
        void Add(IDebugEvent e);

        /// <summary>
        /// Takes the oldest event off the stream.
        /// </summary>
        IDebugEvent Get();

        int EventCount { get; }

        event Action<IDebugEvent> OnEvent;
    }
}
