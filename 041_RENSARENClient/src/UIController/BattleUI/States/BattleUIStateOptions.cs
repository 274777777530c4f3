/*
 * Battle options state that pushes the options menu input map and hides the simulated cursor on
 * enable, then pops that map and shows the cursor again on disable. Both constructors name the
 * state BattleOptions; the second also hands UI controllers to the base state.
 */
namespace RENSAREN.Client.UIController.BattleUI.States
{
    using System.Collections.Generic;
    using RENSAREN.Client.UIController.StateMachine;
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.Input.InputMaps;

    public class BattleUIStateOptions : BattleUIState
    {
        private IInputManager mInputManager;
        private InputMapObject mMapObject;

        public override void OnEnable()
        {
            mMapObject = mInputManager.PushMap(InputMaps.OptionsMenu);
            mInputManager.SetSimulatedCursorVisible(false);
            base.OnEnable();
        }

        public override void OnDisable()
        {
            // Pops by the handle saved in OnEnable.
            mInputManager.PopMap(mMapObject);
            mInputManager.SetSimulatedCursorVisible(true);
            base.OnDisable();
        }

        public BattleUIStateOptions(IInputManager inputManager) : base("BattleOptions")
        {
            mInputManager = inputManager;
        }

        public BattleUIStateOptions(IInputManager inputManager, IEnumerable<IUIController> controller) : base(controller, "BattleOptions")
        {
            mInputManager = inputManager;
        }
    }
}
