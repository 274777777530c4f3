/*
 * Base for one options sub-page that lays out setting rows in a vertical group and drives them
 * from mouse, keyboard or gamepad. Subclasses call CreateLeftRightPanel or CreateSliderPanel from
 * their constructors. Each call builds a row view and records its gamepad handlers in
 * mSettingsInfoDictionary, keyed by the row's GameObject. Show(true) pushes the detail input map,
 * subscribes to controller changes and registers the horizontal, close, revert and apply actions,
 * and Show(false) and Dispose undo those registrations. The horizontal action goes through
 * CycleSettings to whichever row the event system has selected, and Apply and Cancel finish by
 * invoking the optional back action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using Rewired;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;
using RENSAREN.Client.UIController.BattleUI.Glyphs;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public abstract class ASubSettingsUIController : AnUIController
    {
        #region SettingsInfo

        /// <summary>
        /// Per-row data for gamepad input: the tooltip localisation key, handlers for negative and
        /// positive horizontal input that receive the raw axis value, the select callback, and the
        /// event type that decides when CycleSettings fires the handlers.
        /// </summary>
        protected class SettingInfo
        {
            public string TooltipLoca;
            public Action<float> LeftAction;
            public Action<float> RightAction;
            public Action SelectAction;
            public InputActionEventType ActionEventType;
        }

        #endregion
        protected readonly IUnityUIManager mUIManager;
        protected readonly IInputManager mInputManager;

        protected readonly OptionsDetailsPanelView mView;
        protected readonly ISubSettingsViewModel mViewModel;
        protected readonly Action mBackAction;

        /// <summary>
        /// Maps each row's GameObject to its SettingInfo, so the event system's selected element
        /// can be looked up directly. Rows are added only by the two Create methods. Dictionary.Add
        /// throws on a duplicate key, and each call adds a newly created view.
        /// </summary>
        protected readonly Dictionary<GameObject, SettingInfo> mSettingsInfoDictionary = new Dictionary<GameObject, SettingInfo>();

        private readonly MenuGlyphBarUiController mMenuGlyphBarUiController;
        /// <summary>
        /// Registration handle returned in Show(true); disposing it unregisters the input actions.
        /// It is null until the page is first shown.
        /// </summary>
        private IDisposable mInputActionDelegates;
        /// <summary>
        /// Handle of the pushed DetailOptionsMenu map. It is set back to null after popping, so
        /// Show(false) followed by Dispose pops it only once.
        /// </summary>
        private InputMapObject mInputMapObject;

        private readonly IPlatform mPlatform;

        protected ASubSettingsUIController(IUnityUIManager uiManager, IInputManager inputManager, OptionsDetailsPanelView view, ISubSettingsViewModel viewModel, IPlatform platform, Action backAction = null)

            : base(view.gameObject)
        {
            mUIManager = uiManager;
            mInputManager = inputManager;
            mView = view;
            mViewModel = viewModel;
            mBackAction = backAction;
            mPlatform = platform;

            // The on-screen buttons and the gamepad actions registered in Show lead to the same
            // Cancel, Apply and RestoreDefault methods.
            BindingRepository.Click(mView.CancelButton.JANButton, Cancel);
            BindingRepository.Click(mView.ApplyButton.JANButton, Apply);
            BindingRepository.Click(mView.RestoreButton.JANButton, RestoreDefault);

            List<GlyphBinding> glyphBindings = new List<GlyphBinding>
            {
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_ApplySettings, "Settings.Apply"),
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_RevertSettings, "Settings.RevertToDefault"),
                new GlyphBinding(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, "Settings.Cancel")
            };

            // The glyph bar shows the gamepad bindings for apply, revert and close, and it is
            // displayed in place of the three buttons while a joystick is active.
            mMenuGlyphBarUiController = new MenuGlyphBarUiController(mView.GlyphsAnchor, mInputManager, glyphBindings);
            // Sets the initial button or glyph visibility. Subclass rows do not exist yet, so on a
            // joystick FirstOrDefault on the empty dictionary yields a null key and the selection
            // is set to null.
            OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());

            Initialize();
        }

        /// <summary>
        /// Mouse and keyboard show the on-screen buttons and clear selection; the gamepad keeps a
        /// settings row selected so axis input has a target, and hides the buttons in favour of
        /// glyphs.
        /// </summary>
        private void OnActiveControllerChanged(InputType inputType)
        {
            switch (inputType)
            {
                case InputType.Mouse:
                case InputType.Keyboard:

                    mView.CancelButton.gameObject.SetActive(true);
                    mView.ApplyButton.gameObject.SetActive(true);
                    mView.RestoreButton.gameObject.SetActive(true);
                    mView.GlyphsAnchor.gameObject.SetActive(false);

                    UnityEventSystem.Instance.SetSelectedUIElement(null);
                    break;

                case InputType.Joystick:

                    // A joystick needs a selected row for CycleSettings to act on. If nothing is
                    // selected or the selection is not a settings row, the first enumerated row is
                    // selected, or null when there are no rows.
                    if (UnityEventSystem.Instance.CurrentSelectedUIElement == null ||
                        !mSettingsInfoDictionary.ContainsKey(UnityEventSystem.Instance.CurrentSelectedUIElement))
                    {
                        UnityEventSystem.Instance.SetSelectedUIElement(mSettingsInfoDictionary.FirstOrDefault().Key);
                    }

                    mView.CancelButton.gameObject.SetActive(false);
                    mView.ApplyButton.gameObject.SetActive(false);
                    mView.RestoreButton.gameObject.SetActive(false);
                    mView.GlyphsAnchor.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Applies the horizontal options action to the selected row. Nothing happens if the
        /// selection is null or is not a settings row.
        /// </summary>
        private void CycleSettings(IInputEventArgs data)
        {
            if (UnityEventSystem.Instance.CurrentSelectedUIElement == null)
                return;

            SettingInfo settingInfo;
            if (!mSettingsInfoDictionary.TryGetValue(UnityEventSystem.Instance.CurrentSelectedUIElement,
                out settingInfo))
            {
                return;
            }

            // && binds tighter than ||, so left/right rows act only when the positive or negative
            // button is released, while sliders act on every event while the axis is active. The
            // sign of the axis picks the side: -1 calls LeftAction, +0.5 calls RightAction, and
            // exactly 0 calls neither.
            if (settingInfo.ActionEventType == InputActionEventType.ButtonRepeating &&
(data.EventData.GetButtonUp() || data.EventData.GetNegativeButtonUp()) ||
                    settingInfo.ActionEventType == InputActionEventType.AxisActive)
            {
                float value = data.GetAxis();
                if (value > 0)
                {
                    settingInfo.RightAction?.Invoke(value);
                }
                else if (value < 0)
                {
                    settingInfo.LeftAction?.Invoke(value);
                }
            }
        }

        private void Initialize()
        {
            // The title and button captions are translated once at construction, and the title key
            // comes from the view model.
            mView.Title.Text = LocalizationManager.Translate(mViewModel.SettingName);

            mView.ApplyButtonText.Text = LocalizationManager.Translate("Settings.Apply");
            mView.CancelButtonText.Text = LocalizationManager.Translate("Settings.Cancel");
            mView.RestoreButtonText.Text = LocalizationManager.Translate("Settings.RevertToDefault");
        }

        /// <summary>
        /// Commits through the view model, then leaves through the back action. It is virtual so
        /// subclasses can add to it.
        /// </summary>
        protected virtual void Apply()
        {
            mViewModel.Apply(true);
            mBackAction?.Invoke();
        }

        /// <summary>
        /// Asks the view model to dismiss pending changes, then leaves through the back action.
        /// </summary>
        private void Cancel()
        {
            mViewModel.DismissChanges();
            mBackAction?.Invoke();
        }

        /// <summary>
        /// Does not invoke the back action, so the page stays open after the reset.
        /// </summary>
        private void RestoreDefault()
        {
            mViewModel.RestoreDefault();
        }

        /// <summary>
        /// Releases what Show(true) set up as well as the glyph bar, so disposing while the page is
        /// still shown also pops the map. The null check keeps the pop from running twice.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            mInputActionDelegates?.Dispose();
            mMenuGlyphBarUiController.Dispose();
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            if (mInputMapObject != null)
            {
                mInputManager.PopMap(mInputMapObject);
                mInputMapObject = null;
            }
        }

        public override void Show(bool active)
        {
            base.Show(active);
            if (active)
            {
                // Each Show(true) pushes a new map and registers a new set of delegates.
                // Show(false) disposes the delegates and pops the map.
                mInputMapObject = mInputManager.PushMap(new[] { InputMaps.DetailOptionsMenu });
                mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
                mInputActionDelegates = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsHorizontal, CycleSettings),
                                                               new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, args => Cancel()),
                                                               new InputActionDelegate(RewiredConsts.Action.OptionsMenu_RevertSettings, args => RestoreDefault()),
                                                               new InputActionDelegate(RewiredConsts.Action.OptionsMenu_ApplySettings, args => Apply()));
                // Preselects the first row, or the Apply caption when the page has no rows. The
                // controller update that follows clears the selection again for mouse and
                // keyboard.
                if (mSettingsInfoDictionary.Count > 0)
                    UnityEventSystem.Instance.SetSelectedUIElement(mSettingsInfoDictionary.FirstOrDefault().Key);
                else
                    UnityEventSystem.Instance.SetSelectedUIElement(mView.ApplyButtonText.gameObject);
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());

            }
            else
            {
                // Hiding undoes the controller subscription, the action registrations and the
                // input map from Show(true).
                mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
                mInputActionDelegates?.Dispose();
                if (mInputMapObject != null)
                {
                    mInputManager.PopMap(mInputMapObject);
                    mInputMapObject = null;
                }
            }
        }

        /// <summary>
        /// Empty or null platform list means every platform. Otherwise the running platform must be
        /// listed and the hardware must match, unless the hardware is Default, which accepts any
        /// hardware on a listed platform.
        /// </summary>
        protected bool IsValidForPlatform(RuntimePlatform[] validPlatforms, HardwareVersion hardware)
        {
            if (validPlatforms == null || validPlatforms.Length == 0)
            {
                return true;
            }

            // Example: on a listed platform, hardware Default fails this check unless it equals
            // GetHardwareVersion, but it passes the next one. Any other value must equal
            // GetHardwareVersion.
            if (validPlatforms.Contains(Application.platform) && hardware == mPlatform.GetHardwareVersion())
            {
                return true;
            }

            if (hardware == HardwareVersion.Default && validPlatforms.Contains(Application.platform))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a row with left and right buttons for a stepped setting. The label is translated
        /// now, while the tooltip is stored as a key. The parameterless actions are wrapped, so
        /// gamepad input ignores the axis magnitude and steps once per release.
        /// </summary>
        protected OptionsLeftRightPanelView CreateLeftRightPanel(string label, string tooltip, Action leftAction, Action rightAction, Action onSelect = null, Action onDeselect = null)
        {
            OptionsLeftRightPanelView leftRightPanelView = new OptionsLeftRightPanelView();
            // Places the row in the page's vertical group, and the scale is reset to 1 after
            // reparenting.
            leftRightPanelView.gameObject.transform.SetParent(mView.VerticalGroup.transform);
            leftRightPanelView.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

            leftRightPanelView.NameText.Text = LocalizationManager.Translate(label);

            BindingRepository.Click(leftRightPanelView.LeftButton, leftAction);
            BindingRepository.Click(leftRightPanelView.RightButton, rightAction);

            if (onSelect != null)
            {
                // Select and pointer-enter share one callback, so gamepad selection and mouse
                // hover trigger it alike. Deselect and pointer-exit are paired the same way below.
                leftRightPanelView.UIEventHandlers.OnSelectEvent += data => onSelect();
                leftRightPanelView.UIEventHandlers.OnPointerEnterEvent += data => onSelect();
            }

            if (onDeselect != null)
            {
                leftRightPanelView.UIEventHandlers.OnDeselectUpdateEvent += data => onDeselect();
                leftRightPanelView.UIEventHandlers.OnPointerExitEvent += data => onDeselect();
            }

            SettingInfo settings = new SettingInfo
            {
                TooltipLoca = tooltip,
                LeftAction = value => leftAction(),
                RightAction = value => rightAction(),
                SelectAction = onSelect,
                ActionEventType = InputActionEventType.ButtonRepeating
            };

            mSettingsInfoDictionary.Add(leftRightPanelView.gameObject, settings);
            return leftRightPanelView;
        }

        /// <summary>
        /// Builds a slider row for a continuous setting. The left and right buttons jump straight
        /// to the slider's minimum and maximum, and every change of the slider, whatever its
        /// source, is forwarded to onValueChanged.
        /// </summary>
        protected OptionsSliderPanelView CreateSliderPanel(float initValue, string label, string tooltip, string leftImage, string rightImage, Action<float> onValueChanged, Action onSelect = null, Action onDeselect = null)
        {
            OptionsSliderPanelView panelView = new OptionsSliderPanelView();
            panelView.gameObject.transform.SetParent(mView.VerticalGroup.transform);
            panelView.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            panelView.NameText.Text = LocalizationManager.Translate(label);
            // The value is set before the listener is added, so the initial value is not reported
            // through onValueChanged.
            panelView.Slider.value = initValue;

            BindingRepository.Click(panelView.LeftButton, () => panelView.Slider.value = panelView.Slider.minValue);
            BindingRepository.Click(panelView.RightButton, () => panelView.Slider.value = panelView.Slider.maxValue);

            panelView.Slider.onValueChanged.AddListener(value => onValueChanged(value));

            if (onSelect != null)
            {
                panelView.UIEventHandlers.OnSelectEvent += data => onSelect();
                panelView.UIEventHandlers.OnPointerEnterEvent += data => onSelect();
            }

            if (onDeselect != null)
            {
                panelView.UIEventHandlers.OnDeselectUpdateEvent += data => onDeselect();
                panelView.UIEventHandlers.OnPointerExitEvent += data => onDeselect();
            }

            // Button icons are loaded from the Resources paths the caller supplies.
            panelView.LeftButtonImage.sprite = Resources.Load<Sprite>(leftImage);
            panelView.RightButtonImage.sprite = Resources.Load<Sprite>(rightImage);

            SettingInfo settings = new SettingInfo
            {
                TooltipLoca = tooltip,
                LeftAction = value => panelView.Slider.value += value * 0.05f,
                RightAction = value => panelView.Slider.value += value * 0.05f,
                SelectAction = onSelect,
                ActionEventType = InputActionEventType.AxisActive
            };

            mSettingsInfoDictionary.Add(panelView.gameObject, settings);
            return panelView;
        }
    }
}
