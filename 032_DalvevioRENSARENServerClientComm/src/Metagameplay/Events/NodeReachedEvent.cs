/*
 * Event payload pairing an entity with the graph node it reached; both fields are public and are
 * set by whoever raises the event.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events
{
  public class NodeReachedEvent : IEvent
  {
    public Entity Entity;
    public IGraphNode Node;
  }
}
