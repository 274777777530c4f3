/*
 * Identifies what an event is about: an entity kind and an id.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    public interface IEventTarget
    {
        DataMiningEntityType EntityType { get; }
        string EntityId { get; }
    }
}
