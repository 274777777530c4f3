/*
 * Bundles the interaction services as settable properties so they can be passed around together.
 */
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Picker
{
    public class InteractionServices : IInteractionServices
    {
        public IGridPicker GridPicker { get; set; }

        public IUnityCameraController MainCameraController { get; set; }

        public IInputManager InputManager { get; set; }

        public IPointerTracker PointerTracker { get; set; }

        public ISelection Selection { get; set; }

        public IVisualEntityRegistry VisualEntityRegistry { get; set; }

        public IMissionCommands MissionCommands { get; set; }

        public IVisualDetectionSystem VisualDetetectionSystem { get; set; }

        public ISelectionVisualization SelectionVisualization { get; set; }

        /// <summary>
        /// Disposes only these three services; all three must be set beforehand or this throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            Selection.Dispose();
            MainCameraController.Dispose();
            PointerTracker.Dispose();
        }
    }
}
