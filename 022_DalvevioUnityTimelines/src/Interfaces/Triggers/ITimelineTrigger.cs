namespace Dalvevio.Unity.Timelines.Interfaces.Triggers {
    /// <summary>
    /// Says when an effect starts; Accept calls the visitor's Visit overload for the trigger's kind.
    /// </summary>
    public interface ITimelineTrigger {
        void Accept(ITimelineTriggerVisitor visitor);
    }
}
