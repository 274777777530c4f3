/*
 * Receives Update calls that carry an IDeltaTime.
 */
using RENSAREN.Core.Compability.Interfaces.Time;

namespace RENSAREN.Core.Compability.Interfaces.Timing
{
    public interface IUpdatableSystem
    {
        void Update(IDeltaTime delta);
    }
}
