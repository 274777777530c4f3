using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    /// <summary>
    /// Options menu state; it holds an input map on the stack only while enabled.
    /// </summary>
    public class WorldMapUIStateOptions 
        : AUserInterfaceState
    {
        private IInputManager mInputManager;
        private InputMapObject mMapObject;

        public WorldMapUIStateOptions(IInputManager inputManager) : base("WorldMapOptions")
        {
            mInputManager = inputManager;
        }

        public override void OnEnable()
        {
            // block the input so that the escape meta action will not be triggered while the options menu is open
            mMapObject = mInputManager.PushMap(InputMaps.OptionsMenu);

            base.OnEnable();
        }

        public override void OnDisable()
        {
            // Pops the exact map object pushed in OnEnable; each OnEnable needs a matching
            // OnDisable, or the options map stays on the stack.
            mInputManager.PopMap(mMapObject);

            base.OnDisable();
        }
    }
}
