namespace Dalvevio.Unity.Timelines.Interfaces.Debugging {
    /// <summary>
    /// One entry of a timeline's debug stream; ToString gives its readable form.
    /// </summary>
    public interface IDebugEvent {
    }
}
