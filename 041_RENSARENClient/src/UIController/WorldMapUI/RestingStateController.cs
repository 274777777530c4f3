/*
 * Controls draw order in the high UI layer for the resting screens. It uses a scene blocker as the
 * divider, and that blocker is also this controller's own game object. When the resting inventory
 * or the resting skill selection input map becomes active, the UI for that mode is moved directly
 * after the blocker. The UI of the other mode is moved back to the blocker's index. Setup
 * subscribes to input-map and device changes, and Dispose removes both handlers. Show never makes
 * the base visible.
 */
using System;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.WorldMapUI.RestingSkills;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class RestingStateController : AnUIController
    {
        private readonly IInputManager mInputManager;

        /// <summary> reference to the unity ui manager </summary>
        private readonly IUnityUIManager mUIManager;

        /// <summary> Gameobject of the node inventory view </summary>
        private readonly GameObject mNodeInventoryAnchorGameObject;

        /// <summary> UiController for resting skills </summary>
        private readonly RestingSkillUIController mRestingSkillUIController;

        /// <summary> Scene blocker to be placed in front of the restable entities inventory</summary>
        private readonly SceneBlockerView mSceneBlockerView;

        /// <summary>
        /// Settable after construction, and reordering always uses the current value.
        /// </summary>
        public GameObject CharacterInventoryLayoutGameObject { get; set; }

        public RestingStateController(IInputManager inputManager, IUnityUIManager uiManager,
                                       GameObject nodeInventoryAnchorGameObject,
                                       GameObject characterInventoryLayoutGameObject,
                                       RestingSkillUIController restingSkillUIController) : base(null)
        {
            mInputManager = inputManager;
            mUIManager = uiManager;
            mNodeInventoryAnchorGameObject = nodeInventoryAnchorGameObject;
            CharacterInventoryLayoutGameObject = characterInventoryLayoutGameObject;
            mRestingSkillUIController = restingSkillUIController;

            // The blocker lives in the high layer, the same layer whose sibling order
            // ActiveInputMapChanged rearranges.
            mSceneBlockerView = mUIManager.CreateSceneBlocker(PrivivioUILayerId.High);
            mGameObject = mSceneBlockerView.gameObject;
            // Zero alpha makes the blocker fully transparent whenever it is shown.
            mSceneBlockerView.Image.color = new Color(0, 0, 0, 0);
        }

        public override void Setup()
        {
            base.Setup();
            mInputManager.ActiveControllerChanged += ActiveControllerChanged;
            mInputManager.ActiveInputMapChanged += ActiveInputMapChanged;
        }

        /// <summary>
        /// Returns early unless the controller is active and at least one of the two resting input
        /// maps is on. If both are on, both branches run and the skill-selection order is applied
        /// last.
        /// </summary>
        public void ActiveInputMapChanged(InputMapObject mapObject)
        {
            if (!IsControllerActive)
            {
                return;
            }

            if (!mInputManager.IsInputMapActive(InventoryInputMaps.Resting) &&
                !mInputManager.IsInputMapActive(WorldMapInputMaps.RestingSkillSelection))
            {
                return;
            }

            ActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            // The blocker's sibling index is read again before each move, because moving another
            // sibling in the same layer can change it.
            var layer = mUIManager.GetLayer(PrivivioUILayerId.High);
            if (mInputManager.IsInputMapActive(InventoryInputMaps.Resting))
            {
                // The node inventory is moved first and the character layout second, both to the
                // index just after the blocker, so the character layout is the one left adjacent
                // to it.
                layer.MoveToIndex(mNodeInventoryAnchorGameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject) + 1);
                layer.MoveToIndex(CharacterInventoryLayoutGameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject) + 1);
                // The skill UI is moved only when its index is above the blocker's, to put it back
                // at the blocker's position.
                if (layer.GetSiblingIndex(mSceneBlockerView.gameObject) < layer.GetSiblingIndex(mRestingSkillUIController.GameObject))
                {
                    layer.MoveToIndex(mRestingSkillUIController.GameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject));
                }
            }

            if (mInputManager.IsInputMapActive(WorldMapInputMaps.RestingSkillSelection))
            {
                // This mirrors the resting branch with the roles swapped: the skill UI goes just
                // after the blocker, and either inventory above it is moved to the blocker's
                // index.
                layer.MoveToIndex(mRestingSkillUIController.GameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject) + 1);
                if (layer.GetSiblingIndex(mSceneBlockerView.gameObject) < layer.GetSiblingIndex(mNodeInventoryAnchorGameObject.gameObject))
                {
                    layer.MoveToIndex(mNodeInventoryAnchorGameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject));
                }
                if (layer.GetSiblingIndex(mSceneBlockerView.gameObject) < layer.GetSiblingIndex(CharacterInventoryLayoutGameObject.gameObject))
                {
                    layer.MoveToIndex(CharacterInventoryLayoutGameObject, layer.GetSiblingIndex(mSceneBlockerView.gameObject));
                }
            }

            // The blocker is used only with touch, which no input type here stands for, so it is
            // hidden.
            mSceneBlockerView.gameObject.SetActive(false);
        }

        public override void Show(Boolean active)
        {
            // The base always receives false, whatever value is passed in.
            base.Show(false);
        }

        private void ActiveControllerChanged(InputType type)
        {
            // The input type is ignored; every device change just hides the blocker.
            mSceneBlockerView.gameObject.SetActive(false);
        }

        public override void Dispose()
        {
            base.Dispose();
            mInputManager.ActiveControllerChanged -= ActiveControllerChanged;
            mInputManager.ActiveInputMapChanged -= ActiveInputMapChanged;
        }
    }
}
