/*
 * Shows the battle objectives panel. Each BattleObjective in the view model's Objectives
 * collection gets its own ObjectiveEntryUiController under the view's entry group. The entry is
 * created when the binding reports an item and disposed when the item is removed. Setup wires this
 * binding, initializes the repository and sets the translated title, and only then runs the base
 * setup.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Gameplay.MissionEnd;
using RENSAREN.UnityCommons.ResourceLoading;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleObjectivesUiController : AnUIController
    {
        private readonly IBattleObjectivesViewModel mBattleObjectivesViewModel;
        private readonly ObjectivesPanelView mView;

        public BattleObjectivesUiController(ObjectivesPanelView view, IBattleObjectivesViewModel battleObjectives) : base(view.gameObject)
        {
            mView = view;
            mBattleObjectivesViewModel = battleObjectives;
        }

        public override void Setup()
        {
            BindingRepository.BindHierarchical<BattleObjective, ObjectiveEntryUiController>(mBattleObjectivesViewModel.Objectives, CreateObjective, DestroyObjective);
            BindingRepository.Initialize();

            mView.Title.Text = LocalizationManager.Translate("BattleObjective.Title");

            base.Setup();
        }

        private void DestroyObjective(BattleObjective objective, ObjectiveEntryUiController controller)
        {
            // A null controller is skipped, so only an entry that was actually created gets
            // disposed.
            if (controller != null)
            {
                controller.Dispose();
            }
        }

        private ObjectiveEntryUiController CreateObjective(BattleObjective objective, BindingRepository bindings)
        {
            // Every entry is parented to the same entry group of the panel.
            var entry = mView.ObjectivesEntryGroup;

            return new ObjectiveEntryUiController(objective, entry);
        }
    }
}
