/*
 * Disposable bundle of services with getters for the camera controller, selection, visual entity
 * registry, mission commands, input manager, pointer tracker, selection visualization and grid
 * picker. VisualDetetectionSystem is the only member that also has a setter.
 */
using System;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.JANCamera;


namespace RENSAREN.Client.Visualization.Picker
{
	public interface IInteractionServices : IDisposable
	{
		IUnityCameraController MainCameraController { get; }
		ISelection Selection { get; }
		IVisualEntityRegistry VisualEntityRegistry { get; }
        IMissionCommands MissionCommands { get; }
        IVisualDetectionSystem VisualDetetectionSystem { get; set; }
        IInputManager InputManager { get; }
		IPointerTracker PointerTracker { get; }
        ISelectionVisualization SelectionVisualization { get; }
        IGridPicker GridPicker { get; }
    }
}
