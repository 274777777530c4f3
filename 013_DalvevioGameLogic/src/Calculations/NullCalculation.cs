/*
 * A calculation whose ApplyTo does nothing, usable wherever a calculation with no effect is
 * needed.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Calculations
{
    public class NullCalculation<T> : ICalculation<T> where T : class
    {
        public void ApplyTo(T activityContext)
        {
        }
    }
}
