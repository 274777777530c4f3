/*
 * Keeps one marker per loot world object in an observable collection, using clones of a template
 * panel that is hidden at construction. Setup binds the collection with CreateLootMarker and
 * DisposeLootMarker as the create and dispose callbacks, so a marker controller is built and
 * disposed for each item.
 */
using System.Linq;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleItemMarkerUIController : AnUIController
    {
        private EntityMarkerPanelView mEntityMarkerPanelView;
        private ISelection mSelection;
        private readonly IObservableCollection<WorldObjectView> mLootItems;
        private Camera mCamera;

        public BattleItemMarkerUIController(EntityMarkerPanelView entityMarkerPanelView, Camera camera, ISelection selection, IObservableCollection<WorldObjectView> lootItems)
            : base(null)
        {
            mEntityMarkerPanelView = entityMarkerPanelView;
            mSelection = selection;
            mLootItems = lootItems;
            mCamera = camera;
            mEntityMarkerPanelView.gameObject.SetActive(false);
        }

        public override void Setup()
        {
            base.Setup();
            Setup(mLootItems);
        }

        private void Setup(IObservableCollection<WorldObjectView> lootItems)
        {
            BindingRepository.BindHierarchical(lootItems, CreateLootMarker, DisposeLootMarker);
            BindingRepository.Initialize();
        }

        private ItemMarkerController CreateLootMarker(WorldObjectView view, BindingRepository bindingRepository)
        {
            // With no name filter this takes the first transform found, which for an active object
            // is its own root transform. The marker therefore anchors on the object itself rather
            // than on a named child.
            var anchor = view.CharacterController.GameObject.GetComponentsInChildren<Transform>().FirstOrDefault();
            return new ItemMarkerController(mEntityMarkerPanelView.CloneAndActivate(), mCamera, anchor);
        }

        private void DisposeLootMarker(WorldObjectView view, ItemMarkerController controller)
        {
            // Disposing the controller here is the only cleanup per item; the world object view is
            // left alone.
            controller.Dispose();
        }
    }
}
