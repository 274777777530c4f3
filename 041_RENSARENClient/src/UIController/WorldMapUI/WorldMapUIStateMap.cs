/*
 * A world-map state that on enable sets the selection's active faction and shows the simulated
 * cursor only when the last controller was a joystick. On disable it hides the cursor. The view
 * model's selection must be a WorldMapSelectionManager, because otherwise the cast yields null and
 * OnEnable fails.
 */
using RENSAREN.Client.Selection;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapUIStateMap : AWorldMapUIState
    {
        private readonly WorldMapSelectionManager mWorldMapSelectionManager;
        IInputManager mInputManager;

        public WorldMapUIStateMap(IWorldMapViewModel viewModel, IInputManager inputManager) : 
            base(viewModel, "WorldMapStateMap")
        {
            mWorldMapSelectionManager = mSelection as WorldMapSelectionManager;
            mInputManager = inputManager;
        }

        /// <inheritdoc />
        public override void OnEnable()
        {
            base.OnEnable();
            mWorldMapSelectionManager.SetActiveWorldMapFaction();
            mInputManager.SetSimulatedCursorVisible(mInputManager.LastControllerWasJoystick());
        }

        /// <inheritdoc />
        public override void OnDisable()
        {
            // The cursor is hidden before the base disable runs, which reverses the order used in
            // OnEnable.
            mInputManager.SetSimulatedCursorVisible(false);
            base.OnDisable();
        }
    }
}
