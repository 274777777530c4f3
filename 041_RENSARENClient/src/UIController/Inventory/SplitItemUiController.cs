/*
 * Runs the modal dialog for splitting an item stack. The constructor translates the labels,
 * registers the split input actions and hides the view. Show resets the amount to 1, pushes the
 * split input map, adapts the accept and cancel buttons to the controller type and calls Setup.
 * Setup adds a scene blocker, brings the view to the front, and wires the slider, buttons and text
 * field, using the stack quantity as the maximum. Confirming stores the slider value and passes it
 * to the callback before Hide. Cancelling sets a flag so that Hide aborts the manager's action.
 * Deactivate, shared by Hide and Dispose, removes the subscriptions, listeners, blocker and input
 * map.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.UIController.Inventory
{
    public class SplitItemUiController : IDisposable
    {
        /// <summary>
        /// Lower bound applied to split amounts typed into the text field.
        /// </summary>
        private const int MIN_STACK_ITEMS = 1;
        /// <summary>
        /// Handle for the actions registered in the constructor; Deactivate disposes it.
        /// </summary>
        private readonly IDisposable mInputActionList;
        private readonly IInventoryUiManager mInventoryManager;
        private readonly IInputManager mInputManager;
        private Action<int> mConfirmCallback;
		private Entity mItemOfSlot;
        private IPrivivioUILayer mLayer;
        /// <summary>
        /// Set only by Cancel; Hide reads it to decide whether to abort and then resets it.
        /// </summary>
        private bool mCancelled;
        private SceneBlockerView mSceneBlocker;
        /// <summary>
        /// Chosen split amount. Show resets it to 1 and ConfirmSplitStack sets it from the slider.
        /// </summary>
        public int ResultValue;

        private InputMapObject mInputHandle;
        private SplitItemScreenView mSplitItemScreenView;
        public void Show(Entity itemOfSlot, IPrivivioUILayer layer, Action<int> confirmCallback)
        {
            mCancelled = false;
            ResultValue = 1;
            // Slider and result both start at one item each time the dialog opens.
            mSplitItemScreenView.SplitSlider.value = 1;
            mConfirmCallback = confirmCallback;
			mItemOfSlot = itemOfSlot;
            mLayer = layer;
		    // Handle of the pushed split map, kept so ConfirmSplitStack or Deactivate can pop it.
		    mInputHandle = mInputManager.PushMap(RENSAREN.UnityCommons.Input.InputMaps.InventoryInputMaps.SplitItem);
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
            // Applied once right away so the buttons match the current controller before the view
            // becomes visible.
            OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            Setup();
            
            mSplitItemScreenView.gameObject.SetActive(true);
        }

        /// <summary>
        /// Accept and cancel buttons are shown only for joystick input. Mouse and keyboard hide
        /// them, and any other input type leaves them as they are.
        /// </summary>
        private void OnActiveControllerChanged(InputType type)
        {
            switch (type)
            {
                case InputType.Mouse:
                case InputType.Keyboard:
                    mSplitItemScreenView.AcceptButton.gameObject.SetActive(false);
                    mSplitItemScreenView.CancelButton.gameObject.SetActive(false);
                    break;
                case InputType.Joystick:
                    mSplitItemScreenView.AcceptButton.gameObject.SetActive(true);
                    mSplitItemScreenView.CancelButton.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        public SplitItemUiController( IInventoryUiManager inventoryManager, IInputManager inputManager, SplitItemScreenView splitItemScreen)
        {
            mInventoryManager = inventoryManager;
            mInputManager = inputManager;
            mSplitItemScreenView = splitItemScreen;
            splitItemScreen.Title.Text = LocalizationManager.Translate("Skills.SplitItem.Name");
            splitItemScreen.AcceptButtonText.Text = LocalizationManager.Translate("InputActions.SplitItem.Confirm");
            splitItemScreen.CancelButtonText.Text= LocalizationManager.Translate("InputActions.SplitItem.Cancel");

            // Close cancels, Confirm applies and hides, Increase and Decrease step the slider by
            // one, and ChangeSplitAmount steps by the sign of an axis.
            mInputActionList = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.InventorySplitItem_CloseSplit, data => Cancel()),
                                                      new InputActionDelegate(RewiredConsts.Action.InventorySplitItem_ConfirmSplit, data =>
                                                      {
                                                          ConfirmSplitStack();
                                                          Hide();
                                                      }),
                                                      new InputActionDelegate(RewiredConsts.Action.InventorySplitItem_IncreaseSplitAmount,data => AddSliderValue(1)),
                                                      new InputActionDelegate(RewiredConsts.Action.InventorySplitItem_DecreaseSplitAmount,data => AddSliderValue(-1)),
                                                      new InputActionDelegate(RewiredConsts.Action.InventorySplitItem_ChangeSplitAmount, ChangeSplitAmount));
            // The view starts hidden; Show activates it.
            splitItemScreen.gameObject.SetActive(false);
        }

        private void Cancel()
        {
            mCancelled = true;
            Hide();
        }

        /// <summary>
        /// Only the axis sign matters: any positive value adds 1, any negative value subtracts 1,
        /// and zero changes nothing.
        /// </summary>
        private void ChangeSplitAmount(IInputEventArgs data)
        {
            if (data.GetAxis() > 0f)
            {
                AddSliderValue(1);
            }
            if (data.GetAxis() < 0f)
            {
                AddSliderValue(-1);
            }
        }

        private void DestroySceneBlocker()
        {
            if (mSceneBlocker != null)
            {
                UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
                mSceneBlocker = null;
            }
        }

        /// <summary>
        /// Uses RemoveAllListeners, so this also strips any other listeners attached to the slider,
        /// the buttons or the text field.
        /// </summary>
        private void Deactivate()
        {
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            mInputActionList.Dispose();
            DestroySceneBlocker();
            
            mInputManager.PopMap(mInputHandle);
            mInputHandle = null;

            mSplitItemScreenView.SplitSlider.onValueChanged.RemoveAllListeners();
            mSplitItemScreenView.AcceptButton.onClick.RemoveAllListeners();
            mSplitItemScreenView.CancelButton.onClick.RemoveAllListeners();
            mSplitItemScreenView.SplitSize.EditEndEvent.RemoveAllListeners();
            mSplitItemScreenView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Restores hover on the manager's hovered item unless the selected context-menu skill is
        /// an inventory-owner activity. If the dialog was cancelled, it then aborts the manager's
        /// action and clears the flag.
        /// </summary>
        public void Hide()
        {
            Deactivate();
            if (mInventoryManager.SelectedContextMenuSkill.Skill == null || !mInventoryManager.SelectedContextMenuSkill.Skill.Activity.IsInventoryOwnerActivity())
            {
                mInventoryManager.SetHoveredItem(mInventoryManager.HoveredItem.Controller);
            }
            if (mCancelled)
            {
                mInventoryManager.AbortAction();
                mCancelled = false;
            }
        }

        public void Dispose()
        {
            Deactivate();
        }

        public void AddSliderValue(int value)
        {
            // Unity's Slider clamps the assigned value to its range, so stepping past the stack
            // quantity stays at the maximum. The slider's change listener also updates the text.
            mSplitItemScreenView.SplitSlider.value += value;
        }

        private void Setup()
        {
            // The blocker is created for this layer and moved to the front first. The view is then
            // moved in front of it, so it sits above the blocker.
            mSceneBlocker = mInventoryManager.UiManager.CreateSceneBlocker(mLayer.Id);

            mLayer.MoveToFront(mSceneBlocker.gameObject);
            mLayer.TransferObject(mSplitItemScreenView.gameObject);
            mLayer.MoveToFront(mSplitItemScreenView.gameObject);
            
            // The text starts at ResultValue (1); after that, the slider listener mirrors every
            // slider change into it.
            mSplitItemScreenView.SplitSize.Text = ResultValue.ToString();

            mSplitItemScreenView.SplitSlider.onValueChanged.AddListener(delegate(float value)
                                                          {
                                                              mSplitItemScreenView.SplitSize.Text=value.ToString();
                                                          });

            mSplitItemScreenView.AcceptButton.onClick.AddListener(delegate
            {
                ConfirmSplitStack();
                Hide();
            });

            mSplitItemScreenView.CancelButton.onClick.AddListener(Cancel);

            // The maximum split is the item's Quantity status value, read once per Setup. For
            // example, a stack of 20 makes the slider end at 20 and the MaxSize label read 20.
            var stack = mItemOfSlot.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueContainer>().GetById(GameLogicIDs.ItemStatusValues.Quantity);
            float numberOfMovableStackItems = stack.Value;

            
            mSplitItemScreenView.SplitSize.EditEndEvent.AddListener(delegate(string value)
                                                        {
                                                            // Typed text is parsed and clamped to the range
                                                            // MIN_STACK_ITEMS to quantity. For example, "50" on
                                                            // a stack of 20 sets both slider and text to 20, and
                                                            // "0" sets them to 1.
                                                            mSplitItemScreenView.SplitSlider.value = Mathf.Clamp(int.Parse(value), MIN_STACK_ITEMS, numberOfMovableStackItems);
                                                            mSplitItemScreenView.SplitSize.Text =
                                                                Mathf.Clamp(int.Parse(value), MIN_STACK_ITEMS,
                                                                          numberOfMovableStackItems).ToString();
                                                        });

            mSplitItemScreenView.SplitSlider.maxValue = numberOfMovableStackItems;
            mSplitItemScreenView.MaxSize.Text = stack.Value.ToString();
            
            // The dragged item visual is hidden while the dialog is open.
            if (mInventoryManager.DragAndDropController != null)
            {
                mInventoryManager.DragAndDropController.Show(false);
            }

            // Selects the slider as the focused UI element when the dialog opens.
            UnityEventSystem.Instance.SetSelectedUIElement(mSplitItemScreenView.SplitSlider.gameObject);
        }

        private void ConfirmSplitStack()
        {
            // The slider value is cast to int before being stored and passed to the callback. Both
            // confirm paths call Hide right after this.
            ResultValue = (int) mSplitItemScreenView.SplitSlider.value;
            mInputManager.PopMap(mInputHandle);
            mInputHandle = null;
            if (mConfirmCallback != null) mConfirmCallback(ResultValue);
        }
    }
}
