/*
 * A disposable debug view with a Visible flag that listens for NoiseEvent through the event
 * system.
 */
using System;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization
{
    public interface INoiseDebugVisualization : IDisposable, IEventListener<NoiseEvent>, IEventListener, IEventSystemInterest
    {
        bool Visible { get; set; }
    }
}
