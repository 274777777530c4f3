/*
 * Composite controller that forwards Pause, Resume, Initialize and Dispose to each wrapped
 * controller in the order they were given. This lets several highlighting behaviours run as one.
 */
namespace RENSAREN.Client.Visualization.Picker
{
    public class CombiningHighlightingController : IHighlightingController
    {
        private readonly IHighlightingController[] mHighlightingControllers;

        /// <summary>
        /// With zero controllers every call does nothing.
        /// </summary>
        public CombiningHighlightingController(params IHighlightingController[] highlightingControllers)
        {
            mHighlightingControllers = highlightingControllers;
        }

        public void Pause()
        {
            foreach (IHighlightingController highlightingController in mHighlightingControllers)
            {
                highlightingController.Pause();
            }
        }

        public void Resume()
        {
            foreach (IHighlightingController highlightingController in mHighlightingControllers)
            {
                highlightingController.Resume();
            }
        }

        public void Initialize(ISelection selection)
        {
            foreach (IHighlightingController highlightingController in mHighlightingControllers)
            {
                highlightingController.Initialize(selection);
            }
        }

        /// <summary>
        /// If one controller throws, the foreach stops and the controllers after it are not
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            foreach (IHighlightingController highlightingController in mHighlightingControllers)
            {
                highlightingController.Dispose();
            }
        }
    }
}
