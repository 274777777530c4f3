/*
 * Battle UI state for waiting on all players: while it is enabled, input runs through the
 * wait-for-all-player battle map, which OnDisable pops by the handle saved in OnEnable.
 */
namespace RENSAREN.Client.UIController.BattleUI.States
{
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.Input.InputMaps;
    
    public class BattleUIStateWaitForAllPlayer : BattleUIState
    {
        private IInputManager mInputManager;
        private InputMapObject mMapObject;

        public BattleUIStateWaitForAllPlayer(IInputManager inputManager) : base("WaitForAllPlayer")
        {
            mInputManager = inputManager;
        }

        public override void OnEnable()
        {
            // Pushed before base.OnEnable, and popped before base.OnDisable.
            mMapObject = mInputManager.PushMap(BattleInputMaps.BattleWaitForAllPlayer);
            base.OnEnable();
        }

        public override void OnDisable()
        {
            mInputManager.PopMap(mMapObject);
            base.OnDisable();
        }
    }
}
