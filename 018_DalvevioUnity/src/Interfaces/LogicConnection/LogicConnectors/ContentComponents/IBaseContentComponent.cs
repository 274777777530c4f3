namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents
{
    /// <summary>
    /// Base interface for all UI element contents.
    /// </summary>
    public interface IBaseContentComponent
    {
        /// <summary>
        /// Draw order among widgets; higher values are drawn on top.
        /// </summary>
        int Depth { get; set; }

        void MakePixelPerfect();
    }
}
