/*
 * Shows a popup menu of ContextMenuEntry items next to an anchor rectangle and reports the chosen
 * entry, or null on cancel, through the callback given to the constructor. The constructor builds
 * the view, sets up navigation and pushes the ContextMenu input map with close and confirm
 * actions. Setup must run next: it turns each entry into a button, adds scene blockers to the
 * layer and focuses the first button. Two dictionaries keyed by button GameObject link focus and
 * confirm back to entries and views. Every path that closes the menu goes through
 * SelectEntryAndDispose, which tears the menu down before the callback runs.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UIController
{
    public class ContextMenuUiController : AnUIController
    {
        private readonly RectTransform mAnchor;
        private readonly List<ContextMenuEntry> mEntries;
        private readonly List<IDisposable> mInputActionList = new List<IDisposable>();
        private readonly IPrivivioUILayer mLayer;
        private readonly bool mUseSceneBlockerCutout;
        private readonly IUnityUIManager mUiManager;
        private readonly IInputManager mInputManager;
        private readonly LocalResourceLoader mLocalResourceLoader;
        /// <summary>
        /// Maps each button GameObject to the entry it shows. Setup fills it, and both recolouring
        /// and keyboard confirm look entries up here.
        /// </summary>
        private readonly Dictionary<GameObject, ContextMenuEntry> mContextMenuEntryDictionary = new Dictionary<GameObject, ContextMenuEntry>();
        /// <summary>
        /// Has the same keys as the entry dictionary, so recolouring can reach each button's image
        /// and text.
        /// </summary>
        private readonly Dictionary<GameObject, ContextMenuButtonView> mButtonViewLookup = new Dictionary<GameObject, ContextMenuButtonView>();

        private InputMapObject mInputHandle;
        private ContextMenuView mView;
        private SceneBlockerView mSceneBlocker;
        private SceneBlockerCutoutView mSceneBlockerCutout;
        private bool mInteractButtonAlreadyReleased;
        private Action<ContextMenuEntry> mOnContextMenuEntry;

        public ContextMenuUiController(
            List<ContextMenuEntry> entries,
            RectTransform anchor, IPrivivioUILayer layer,
            IUnityUIManager manager,
            IInputManager inputManager,
            Action<ContextMenuEntry> onMenuEntry,
            bool useSceneBlockerCutout = false) : base(null)
        {
            mLocalResourceLoader = new LocalResourceLoader();
            mOnContextMenuEntry = onMenuEntry;
            mUseSceneBlockerCutout = useSceneBlockerCutout;

            mUiManager = manager;
            mEntries = entries;
            mView = new ContextMenuView();
            mView.ContextMenu.CreateContextMenu();
            mView.ContextMenuUiNavigationComponent.RememberLastSelectedEntry = false;
            mView.ContextMenuUiNavigationComponent.DisablePointerImageIfIdle = true;
            mView.ContextMenuUiNavigationComponent.HorizontalInputAxisId = RewiredConsts.Action.ContextMenu_ContextMenuHorizontal;
            mView.ContextMenuUiNavigationComponent.VerticalInputAxisId = RewiredConsts.Action.ContextMenu_ContextMenuVertical;


            // From here on, OnNavigationChanged receives each newly selected object and recolours
            // all buttons.
            mView.ContextMenuUiNavigationComponent.Initialize(inputManager, OnNavigationChanged);

            mAnchor = anchor;
            mLayer = layer;
            mInputManager = inputManager;
            // The base was constructed with null, so the controller's GameObject is taken from the
            // new view; Setup later moves it onto the layer.
            mGameObject = mView.gameObject;

            Show(false);

            // The handle is kept so Dispose can pop this map again.
            mInputHandle = mInputManager.PushMap(InputMaps.ContextMenu);

            // Both actions are registered in one call, and the returned IDisposable is stored so
            // Dispose can unregister them. Close reports null, while confirm reports the focused
            // entry.
            mInputActionList.Add(mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.ContextMenu_ContextMenuClose, Data => Close()),
                                 new InputActionDelegate(RewiredConsts.Action.ContextMenu_ContextMenuConfirm, Data => ConfirmSelection())));
        }

        public void Close()
        {
            // Passing null lets the listener tell a cancel apart from a real choice.
            SelectEntryAndDispose(null);
        }

        /// <summary>
        /// Recolours every button, not just the old and new focus. A disabled entry stays Inactive
        /// even when focused; otherwise the focused button is Selected and the rest are Normal.
        /// Example: with three entries, the second disabled and focus on the third, the states are
        /// Normal, Inactive, Selected.
        /// </summary>
        private void OnNavigationChanged(GameObject selectedObject)
        {
            foreach (var entry in mButtonViewLookup)
            {
                var view = entry.Value;
                ContextMenuEntry contextMenuEntry;
                if (mContextMenuEntryDictionary.TryGetValue(entry.Key, out contextMenuEntry))
                {
                    SkillButtonState state = SkillButtonState.Normal;
                    if (!contextMenuEntry.CanBeSelected)
                        state = SkillButtonState.Inactive;
                    else if (entry.Key == selectedObject)
                        state = SkillButtonState.Selected;

                    ChangeButtonColor(view, contextMenuEntry.GetColorForState, state);
                }
            }
        }

        private void ConfirmUpdate(IInputEventArgs data)
        {
            if (!mInputManager.GetButton(data.InputActionId, true))
            {
                mInteractButtonAlreadyReleased = true;
            }
        }

        private void ConfirmSelection()
        {
            ContextMenuEntry contextMenuEntry;
            // Confirm does nothing unless the event system's current selection is one of this
            // menu's buttons, for example when focus sits elsewhere.
            if (!mInteractButtonAlreadyReleased &&
                UnityEventSystem.Instance.CurrentSelectedUIElement != null &&
                mContextMenuEntryDictionary.TryGetValue(UnityEventSystem.Instance.CurrentSelectedUIElement, out contextMenuEntry))
            {
                SelectEntryAndDispose(contextMenuEntry);
            }
        }

        #region UIController Implementation
        /// <summary>
        /// Entry i is shown on button i of the view. The lookups are cleared first so entries from
        /// an earlier Setup do not remain.
        /// </summary>
        public override void Setup()
        {
            base.Setup();

            mView.UIRectAnchor.AnchorRect = mAnchor;

            var firstElement = new List<GameObject>();

            mContextMenuEntryDictionary.Clear();
            mButtonViewLookup.Clear();
            for (int i = 0; i < mEntries.Count; i++)
            {
                // Each iteration has its own local menuEntry, so each onClick lambda reports its
                // own entry and not the last one.
                var menuEntry = mEntries[i];

                var contextButton = mView.ContextMenu.GetContextButton(i);
                contextButton.SetActive(true);
                var buttonView = new ContextMenuButtonView(contextButton);
                buttonView.Text.Text = menuEntry.Text;
                if (!string.IsNullOrEmpty(menuEntry.SpritePath))
                {
                    buttonView.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(menuEntry.SpritePath);
                }
                buttonView.Button.onClick.AddListener(() => SelectEntryAndDispose(menuEntry));
                // A disabled entry gets a button that cannot be clicked and the Inactive colour
                // from the start.
                buttonView.Button.interactable = menuEntry.CanBeSelected;
                ChangeButtonColor(buttonView, menuEntry.GetColorForState, menuEntry.CanBeSelected ? SkillButtonState.Normal : SkillButtonState.Inactive);

                firstElement.Add(buttonView.Button.gameObject);

                mContextMenuEntryDictionary.Add(buttonView.Button.gameObject, menuEntry);
                mButtonViewLookup.Add(buttonView.Button.gameObject, buttonView);

            }

            // The optional cutout is created first and brought to the front, then the blocker,
            // then the menu itself. The menu ends up on top, with the blocker over the cutout. The
            // cutout copies the anchor's position and size.
            if (mUseSceneBlockerCutout)
            {
                mSceneBlockerCutout = mUiManager.CreateSceneBlockerCutout(mLayer.Id);
                mLayer.MoveToFront(mSceneBlockerCutout.gameObject);

                mSceneBlockerCutout.RectTransform.position = mAnchor.position;
                mSceneBlockerCutout.RectTransform.sizeDelta = mAnchor.sizeDelta;
            }

            mSceneBlocker = mUiManager.CreateSceneBlocker(mLayer.Id);
            mLayer.MoveToFront(mSceneBlocker.gameObject);

            // A click on the blocker, outside the menu, counts as a cancel.
            mSceneBlocker.UIEventHandlers.OnPointerClickEvent += delegate { Close(); };

            mLayer.TransferObject(mGameObject);
            mLayer.MoveToFront(mGameObject);

            // With no entries nothing is focused, so confirm can never pick anything.
            if (firstElement.Count > 0)
                UnityEventSystem.Instance.SetSelectedUIElement(firstElement[0]);
        }

        /// <summary>
        /// The same colour goes to both the icon and the label. A null colour function leaves the
        /// button's current colours as they are.
        /// </summary>
        private void ChangeButtonColor(ContextMenuButtonView view, Func<SkillButtonState, Color> getColorForState, SkillButtonState state)
        {
            if (getColorForState != null)
            {
                Color color = getColorForState(state);
                view.Image.color = color;
                view.Text.Color = color;
            }
        }

        private void SelectEntryAndDispose(ContextMenuEntry contextMenuEntry)
        {
            // The menu is destroyed and its input map popped before the listener runs. A listener
            // that opens new UI therefore does not find this menu still on the input stack.
            Dispose();

            if (mOnContextMenuEntry != null)
                mOnContextMenuEntry(contextMenuEntry);
        }

        /// <summary>
        /// Each resource is set to null after it is released and the action list is cleared, so a
        /// second Dispose skips what is already gone.
        /// </summary>
        public override void Dispose()
        {
            if (mView != null)
            {
                mView.ContextMenuUiNavigationComponent.Dispose();
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }

            if (mSceneBlocker != null)
            {
                UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
                mSceneBlocker = null;
            }

            if (mSceneBlockerCutout != null)
            {
                UnityEngine.Object.Destroy(mSceneBlockerCutout.gameObject);
                mSceneBlockerCutout = null;
            }

            if (mInputHandle != null)
            {
                mInputManager.PopMap(mInputHandle);
                mInputHandle = null;
            }

            foreach (var inputRef in mInputActionList)
                inputRef.Dispose();
            mInputActionList.Clear();

            base.Dispose();
        }
        #endregion UIController Implementation
    }
}
