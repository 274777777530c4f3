/*
 * Reports whether screenshot mode is on and toggles it.
 */
namespace RENSAREN.UnityCommons {
    public interface IScreenshotModeAware {
        bool InScreenshotMode { get; }
        void ToggleScreenshotMode();
    }
}
