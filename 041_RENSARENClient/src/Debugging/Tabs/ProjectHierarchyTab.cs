/*
 * Debug tab that shows the loaded scenes' GameObject hierarchy as expandable tree nodes, each with
 * a toggle that activates or deactivates the real object. The view is rebuilt from scratch every
 * time the tab is enabled and destroyed when it is disabled, so it reflects the scene state at
 * enable time. AnchorToParent only stores the parent that the next build uses. Clicking a node
 * expands its direct children into its panel or, if it is already open, collapses and destroys
 * them. After each change the parent's height is set to 35 units per visible button.
 */
using RENSAREN.Client.UIController;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using RENSAREN.Core.Compatibility.CommandProcessing;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RENSAREN.Client.Debugging.Tabs
{
    public class ProjectHierarchyTab : IDebugTab
    {
        public bool IsEnabled
        {
            get
            {
                // The enabled state comes from whether the view exists and is active, not from a
                // stored flag.
                return mSceneHierarchyView != null && mSceneHierarchyView.gameObject.activeSelf;
            }
        }

        public ICommandProcessor CommandProcessor { get; set; }

        private readonly IInputManager mInputManager;
        private IDisposable mInputActionList;
        private Transform mParent;
        private SceneHierarchyView mSceneHierarchyView;

        public ProjectHierarchyTab(IInputManager inputManager)
        {
            mInputManager = inputManager;
        }

        public void SetEnable(bool enabled)
        {
            // Any previous view is destroyed first, so enabling twice rebuilds the tree instead of
            // duplicating its nodes.
            if (mSceneHierarchyView != null)
            {
                UnityEngine.Object.Destroy(mSceneHierarchyView.gameObject);
                mSceneHierarchyView = null;
            }

            if (enabled)
            {
                Setup();
            }

            if (!enabled && mInputActionList != null) 
            {
                mInputActionList.Dispose();
            }
        }

        private void ToggleGameObjectIsActive(IInputEventArgs data) 
        {
            var currentGameObject = UnityEventSystem.Instance.CurrentSelectedUIElement;
            if (currentGameObject == null) 
            {
                return;
            }

            var toggle = currentGameObject.GetComponentInChildren<Toggle>();
            if (toggle == null) 
            {
                return;
            }
           
           toggle.isOn = !toggle.isOn;
        }

        public void AnchorToParent(Transform parent)
        {
            // The parent is only stored here; the next Setup parents the view to it, and
            // AdjustScrollView resizes its RectTransform, so it must have one.
            mParent = parent;
        }

        private void Setup()
        {
            mSceneHierarchyView = new SceneHierarchyView();
            // The view is active, but the template node and its child panel are hidden; clones are
            // activated by CloneAndActivate.
            mSceneHierarchyView.gameObject.SetActive(true);
            mSceneHierarchyView.TreeNode.gameObject.SetActive(false);
            mSceneHierarchyView.TreeNode.Panel.gameObject.SetActive(false);
            mSceneHierarchyView.gameObject.transform.SetParent(mParent, false);

            // Covers every loaded scene, not only the active one.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                var scene = SceneManager.GetSceneAt(i);
                var rootGameObjects = scene.GetRootGameObjects();

                foreach (var rootGameObject in rootGameObjects) {
                    var newButton = new SceneHierarchyView.TreeNodeView(mSceneHierarchyView.TreeNode.CloneAndActivate());
                    newButton.Text.Text = rootGameObject.name;
                    newButton.Toggle.isOn = rootGameObject.activeSelf;
                    // Panel visibility records whether the node is expanded, so one click handler
                    // serves both expand and collapse.
                    newButton.Button.onClick.AddListener(() => {
                        if (newButton.Panel.gameObject.activeSelf)
                        {
                            ReduceObject(rootGameObject, newButton);
                            return;
                        }

                        ExpandObject(rootGameObject, newButton);
                    });
                    newButton.Toggle.onValueChanged.AddListener((active) => {
                        EnableGameObject(rootGameObject, newButton.gameObject, active);
                    });
                }
            }

            AdjustScrollView();
        }

        private void AdjustScrollView() {
            // Example: 12 visible buttons give a height of 420. GetComponentsInChildren skips
            // inactive objects by default, so the hidden template and buttons in collapsed panels
            // are not counted, even before their deferred Destroy runs.
            var buttons = mSceneHierarchyView.gameObject.GetComponentsInChildren<Button>().Length;
            mParent.GetComponent<RectTransform>().sizeDelta = new Vector2(mParent.GetComponent<RectTransform>().sizeDelta.x, buttons * 35);
        }

        private void ExpandObject(GameObject rootGameObject, SceneHierarchyView.TreeNodeView parentTreeNodeView)
        {
            // Only direct children get nodes; deeper levels appear as each child node is expanded.
            foreach (Transform child in rootGameObject.transform)
            {
                var newButton = new SceneHierarchyView.TreeNodeView(mSceneHierarchyView.TreeNode.CloneAndActivate());
                // Each new node starts collapsed.
                newButton.Panel.gameObject.SetActive(false);
                newButton.gameObject.transform.SetParent(parentTreeNodeView.Panel, false);

                newButton.Toggle.isOn = child.gameObject.activeSelf;

                newButton.Text.Text = child.name;
                newButton.Button.onClick.AddListener(() => {
                    if (newButton.Panel.gameObject.activeSelf)
                    {
                        ReduceObject(child.gameObject, newButton);
                        return;
                    }

                    ExpandObject(child.gameObject, newButton);
                });
                newButton.Toggle.onValueChanged.AddListener((active) => {
                    EnableGameObject(child.gameObject, newButton.gameObject, active);
                });
            }

            // A childless object has nothing to show, so its panel stays closed and a later click
            // tries to expand it again.
            if (rootGameObject.transform.childCount > 0)
            {
                parentTreeNodeView.Panel.gameObject.SetActive(true);
                AdjustScrollView();
            }
        }

        private void EnableGameObject(GameObject childGameObject, GameObject uiGameObject, bool isActive) {            
            childGameObject.SetActive(isActive);

            foreach (var toggle in uiGameObject.GetComponentsInChildren<Toggle>())
            {
                // Setting isOn on the toggles of expanded descendant nodes raises their
                // onValueChanged, so those GameObjects are set to the same state too; a toggle
                // whose value is unchanged fires no event.
                toggle.isOn = isActive;
            }
        }

        private void ReduceObject(GameObject rootGameObject, SceneHierarchyView.TreeNodeView parentTreeNodeView)
        {
            // Hiding the panel first marks the node as collapsed, which is the state the click
            // handler checks.
            parentTreeNodeView.Panel.gameObject.SetActive(false);
            foreach (Transform child in parentTreeNodeView.Panel)
            {
                // Destroy is deferred to the end of the frame, so removing children inside this
                // loop over the transform does not disturb the iteration.
                UnityEngine.Object.Destroy(child.gameObject);
            }
            AdjustScrollView();
        }
    }
}
