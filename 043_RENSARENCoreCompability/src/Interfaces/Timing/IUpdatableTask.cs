/*
 * Updatable unit of work with a settable Callback action and a Completed flag.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;

namespace RENSAREN.Core.Compability.Interfaces.Timing
{
    public interface IUpdatableTask
    {
        void Update(IDeltaTime delta);
        Action Callback { get; set; }

        bool Completed { get; }
    }
}
