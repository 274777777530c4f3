/*
 * Bag of entries for timeline calculations, read back by type or as a named parameter.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public interface ITimelineCalculationContext
    {
        void Add(object entry);
        T Get<T>();
        bool TryGetParameter<T>(string name, out T value);
    }
}
