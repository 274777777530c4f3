/*
 * An event-interested field of view system with one call to update all views.
 */
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView
{
    public interface IFieldOfViewSystem : IEventSystemInterest
    {
        void UpdateAll();
    }
}
