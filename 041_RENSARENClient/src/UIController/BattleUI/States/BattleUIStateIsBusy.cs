/*
 * Battle UI state that switches input to the busy map while active. The map is pushed after the
 * base enable and popped before the base disable, so the two steps mirror each other.
 */
namespace RENSAREN.Client.UIController.BattleUI.States
{
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.Input.InputMaps;

    public class BattleUIStateIsBusy : BattleUIState
    {
        private InputActionCollection mShortcuts;
        private readonly IInputManager mInputManager;
        private InputMapObject mInputMapObject;

        public BattleUIStateIsBusy(string name, InputActionCollection shortcuts, IInputManager inputManager) : base(name)
        {
            mShortcuts = shortcuts;
            mInputManager = inputManager;
        }

        public override void OnEnable()
        {
            base.OnEnable();
            // The stored handle lets OnDisable pop this exact map.
            mInputMapObject = mInputManager.PushMap(InputMaps.IsBusyMap);
        }

        public override void OnDisable()
        {
            mInputManager.PopMap(mInputMapObject);
            base.OnDisable();
        }
    }
}
