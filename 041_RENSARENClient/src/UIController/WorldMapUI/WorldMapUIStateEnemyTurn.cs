using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    /// <summary>
    /// Input state for the enemy turn; while enabled, input runs on the AI-turn battle map.
    /// </summary>
    public class WorldMapUIStateEnemyTurn
        : AUserInterfaceState
    {
        private readonly IInputManager mInputManager;

        public WorldMapUIStateEnemyTurn(IInputManager inputManager) : base("EnemyTurn")
        {

            mInputManager = inputManager;
        }

        /// <summary>
        /// This constructor leaves mInputManager unset, so OnEnable does not change the input map
        /// on an instance built this way.
        /// </summary>
        public WorldMapUIStateEnemyTurn(System.Collections.Generic.IEnumerable<IUIController> controller) : base(controller, "EnemyTurn")
        {
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // ChangeMap is used rather than PushMap, so nothing is popped when the state is
            // disabled.
            mInputManager?.ChangeMap(BattleInputMaps.BattleAITurn);
        }
    }
}
