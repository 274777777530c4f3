/*
 * Base class keeping a screenshot-mode flag that starts false and is changed only by flipping it
 * in ToggleScreenshotMode.
 */
namespace RENSAREN.UnityCommons
{
    public abstract class AScreenshotModeAware : IScreenshotModeAware
    {

        public bool InScreenshotMode { get; private set; }

        public virtual void ToggleScreenshotMode()
        {
            InScreenshotMode = !InScreenshotMode;
        }
    }
}
