/*
 * Battle UI state that routes input through the battle cinema scope map while enabled; the handle
 * returned by PushMap is kept so that OnDisable pops exactly that map.
 */
namespace RENSAREN.Client.UIController.BattleUI.States
{
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.Input.InputMaps;
    
    public class BattleUIStateDialogueScope : BattleUIState
    {
        private IInputManager mInputManager;
        private InputMapObject mMapObject;

        public BattleUIStateDialogueScope(IInputManager inputManager): base("DialogueScope")
        {
            mInputManager = inputManager;
        }

        public override void OnEnable()
        {
            // The map is in place before base.OnEnable runs.
            mMapObject = mInputManager.PushMap(BattleInputMaps.BattleCinemaScope);
            base.OnEnable();
        }

        public override void OnDisable()
        {
            mInputManager.PopMap(mMapObject);
            base.OnDisable();
        }
    }
}
