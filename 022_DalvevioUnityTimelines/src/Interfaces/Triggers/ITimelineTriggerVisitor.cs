/*
 * Visitor over the three trigger kinds, with one Visit overload for each trigger interface.
 */
namespace Dalvevio.Unity.Timelines.Interfaces.Triggers {
    public interface ITimelineTriggerVisitor {
        void Visit(IEventReachedTrigger trigger);

        void Visit(ITimeoffsetTrigger trigger);

        void Visit(IVisualEffectFinishedTrigger trigger);
    }
}
