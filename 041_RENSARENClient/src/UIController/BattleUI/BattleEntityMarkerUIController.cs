/*
 * Keeps one entity marker per character in an observable collection, placed over each character's
 * head. Setup binds the collection with a create callback and a dispose callback.
 * CreateMarkerPanel builds an EntityMarkerController on a clone of the template panel, and
 * DisposeMarkerPanel disposes that controller. The template panel is hidden at construction, and
 * markers use clones of it.
 */
using System.Linq;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleEntityMarkerUIController : AnUIController
    {
        /// <summary>
        /// Name of the child transform that is searched for and used as the marker anchor.
        /// </summary>
        private const string UIANCHOR_HEAD = "_uiAnchor_head";

        private readonly IObservableCollection<ICharacterViewModel> mAllCharacters;
        private readonly Camera mCamera;

        private readonly EntityMarkerPanelView mEntityMarkerPanelView;
        private readonly ISelection mSelection;
        private IUnityUIManager mUiManager;
        private IUpdateDispatcher mDispatcher;
        private IVisualEntityRegistry mRegistry;

        public BattleEntityMarkerUIController(
            EntityMarkerPanelView entityMarkerPanelView,
            Camera camera,
            IObservableCollection<ICharacterViewModel> allCharacters,
            ISelection selection,
            IUnityUIManager uiManager,
            IUpdateDispatcher dispatcher,
            IVisualEntityRegistry registry)
            : base(null)
        {
            mDispatcher = dispatcher;
            mUiManager = uiManager;
            mEntityMarkerPanelView = entityMarkerPanelView;
            mCamera = camera;
            mSelection = selection;
            mAllCharacters = allCharacters;
            mRegistry = registry;

            mEntityMarkerPanelView.gameObject.SetActive(false);
        }

        public override void Setup()
        {
            base.Setup();
            Setup(mAllCharacters);
            
        }

        private void Setup(IObservableCollection<ICharacterViewModel> allCharacters)
        {
            BindingRepository.BindHierarchical(allCharacters, CreateMarkerPanel, DisposeMarkerPanel);
            BindingRepository.Initialize();
        }

        private void DisposeMarkerPanel(ICharacterViewModel viewModel, EntityMarkerController statsPanelController)
        {
            statsPanelController.Dispose();
        }

        private EntityMarkerController CreateMarkerPanel(ICharacterViewModel viewModel, BindingRepository bindingRepository)
        {
            // Searches the whole character hierarchy, root included, for the first transform with
            // this name. If none exists, the anchor is null and that null is passed on to the
            // marker.
            var anchor = viewModel.VisualEntity.CharacterController.GameObject.GetComponentsInChildren<Transform>()
                .FirstOrDefault(c => c.name == UIANCHOR_HEAD);

            // Each marker gets its own clone of the template panel plus the shared camera,
            // selection, UI manager, dispatcher and registry.
            return new EntityMarkerController(mEntityMarkerPanelView.CloneAndActivate(), mCamera, anchor, viewModel,
                mSelection, mUiManager, mDispatcher, mRegistry);
        }
    }
}
