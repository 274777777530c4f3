/*
 * Rebel-menu state. When it is pushed on the stack it makes a squad active, preferring the first
 * non-empty undeployed squad and otherwise the first non-empty squad, and then starts the
 * rebel-call dialogue. While enabled it holds the rebel-menu input map.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using System.Linq;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapUIStateRebels
        : AWorldMapUIState
    {
        private readonly IInputManager mInputManager;
        private InputMapObject mMapObject;
        private readonly WorldMapSelectionManager mWorldMapSelectionManager;

        public WorldMapUIStateRebels(IWorldMapViewModel viewModel, IInputManager inputManager) : base(viewModel, "WorldMapRebels")
        {
            mInputManager = inputManager;
			// The cast gives null if the shared selection is not a WorldMapSelectionManager.
			mWorldMapSelectionManager = (mSelection as WorldMapSelectionManager);
		}

		public override void OnPushedOnStack()
		{
			base.OnPushedOnStack();

            // try and get a squad that is not deployed
            if (mViewModel.RebelSquadViewModels.Count > 0)
            {
                // A squad qualifies only if it has at least one rebel and IsDeployed is false.
                var selectedSquad = mViewModel.RebelSquadViewModels.FirstOrDefault(m => m.RebelViewModels.Count > 0 && !m.IsDeployed.Value);
                if (selectedSquad != null)
                {
                    mWorldMapSelectionManager.SetActiveEntity(selectedSquad.RebelSquadVisualEntity, true, false);
                }
                else
                {
                    // try and get the first non empty squad
                    selectedSquad = mViewModel.RebelSquadViewModels.FirstOrDefault(m => m.RebelViewModels.Count > 0 );
					if (selectedSquad != null)
					{
						mWorldMapSelectionManager.SetActiveEntity(selectedSquad.RebelSquadVisualEntity, true, false);
					}
				}
            }

			// The dialogue starts whether or not a squad could be made active.
			mWorldMapSelectionManager.StartDialogue("WorldMap/RebelCalls/CallAlvita");
        }

		public override void OnEnable()
        {
            base.OnEnable();

            // The null check keeps repeated enables from pushing a second map; OnDisable pops it
            // and resets the field, so the next enable pushes it again.
            if (mMapObject == null)
            {
                mMapObject = mInputManager.PushMap(WorldMapInputMaps.RebelMenu);
            }
        }

        public override void OnDisable()
        {
            base.OnDisable();

            if (mMapObject != null)
            {
                mInputManager.PopMap(mMapObject);
                mMapObject = null;
            }
        }
    }
}
