/*
 * Resting state: after the base enable runs, it asks the world-map selection manager to set the
 * active battle team.
 */
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.WorldMapUI.RestingSkills;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapUIStateResting :
        AWorldMapUIState
    {
        private readonly WorldMapSelectionManager mWorldMapSelectionManager;

        public WorldMapUIStateResting(IWorldMapViewModel viewModel) : base(viewModel, "WorldMapResting")
        {
			// The cast gives null if the shared selection is not a WorldMapSelectionManager.
			mWorldMapSelectionManager = (mSelection as WorldMapSelectionManager);
		}

		public override void OnEnable()
		{
            base.OnEnable();

            mWorldMapSelectionManager.SetActiveBattleTeam();
        }
    }
}
