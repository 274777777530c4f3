/*
 * A task updated with delta times, exposing completion and a settable callback Action.
 */
namespace RENSAREN.Core.Compatibility.Timing
{
    using System;
    using Time;

    public interface IUpdatableTask
    {
        bool Completed { get; }

        Action Callback { get; set; }

        void Update(IDeltaTime delta);
    }
}
