/*
 * An effect whose ApplyTo does nothing, for places that require an effect where nothing should
 * happen.
 */
namespace Dalvevio.GameLogic.Effects
{
    public class NullEffect<T> : IEffect<T> where T : class
    {
        public void ApplyTo(T context)
        {
        }
    }
}
