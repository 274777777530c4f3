/*
 * Supplies an ISelectionVisualization whose Dispose, Update, Hide and SetPing bodies are empty, so
 * it draws nothing. Any behaviour it has comes from its AScreenshotModeAware base class.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.UnityCommons;
using UnityEngine.Profiling;

namespace RENSAREN.Client.Visualization.Picker
{
    public class NullSelectionVisualization : AScreenshotModeAware, ISelectionVisualization
    {
        public void Dispose() { }

        /// <summary>
        /// The forceUpdate flag is ignored, and repeated calls have no effect.
        /// </summary>
        public void Update(bool forceUpdate = false)
        {
        }

        public void Hide()
        {
        }

        public void SetPing(int id)
        {
        }
    }
}
