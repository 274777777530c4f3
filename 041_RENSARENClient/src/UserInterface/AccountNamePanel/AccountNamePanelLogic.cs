/*
 * Builds and drives a dialog where the player enters a display name. The constructor creates logic
 * wrappers for the panel's parts from fixed scene paths, and SetData must then be called to wire
 * the input, button and show/hide animations to a display-name view model and to the close and
 * follow-up actions. Typing writes straight into the view model, and the button is enabled only
 * while the current name passes IsNameValid. Submitting by button or by the input's submit event
 * runs OnOkClicked, which saves the name and then either closes the dialog and fires the follow-up
 * action or shows a localized rejection message.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.AccountNamePanel;
using RENSAREN.Client.UserInterface.AccountNameScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using System;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.AccountNamePanel
{
  /// <summary>
  /// Controller for the AccountNamePanel.
  /// </summary>
  public class AccountNamePanelLogic : AParsedUserInterfaceBase, IAccountNamePanel
  {
#region fields

    /// <summary>
    /// Created in SetData from the UI context's update dispatcher, so it stays null until SetData
    /// runs.
    /// </summary>
    private AnimationRepository mAnimations;
    private IDisplayNameChangeViewModel mViewModel;
    private Action mCloseAccountNameDialog;
    private Action mTutorialTriggerAction;
    private IUIContext mUiContext;

#endregion

#region properties and fields set in Unity
    public ILogicPanel AccountNamePanel { get; private set; }
    public ILogicGameObject ButtonGroup { get; private set; }
    public ILogicButton Button { get; private set; }
    public ILogicGameObject ProcessingGroup { get; private set; }
    public ILogicTweener IntroTween { get; private set; }
    public ILogicTweener OutroTween { get; private set; }
    public ILogicInput Input { get; private set; }
    public ILogicLabel FailedText { get; private set; }

#endregion

    /// <summary>
    /// Passes the panel's resource path and the given asset bundle to the base class; the scene in
    /// this document creates the panel with a null bundle.
    /// </summary>
    public AccountNamePanelLogic(AssetBundle source)
        : base("UserInterface/MetaUI/Panels/AccountNamePanel", source)
    {
      CreateLogicInstances();
    }

    /// <summary>
    /// Implicitly creates the logic instances for each part.
    /// </summary>
    private void CreateLogicInstances()
    {
      // Each part below is registered twice, in LogicElementList and as a child of the panel, with
      // a path under the panel's root. The panel itself goes in neither list and becomes the base
      // class's Panel instead.
      LogicElementList = new System.Collections.Generic.List<ILogicElement>();
      AccountNamePanel = new LogicPanel(null, "/AccountNamePanel/AccountNamePanel");
      Panel = AccountNamePanel;
      ButtonGroup = new LogicGameObject(AccountNamePanel, "/AccountNamePanel/ButtonGroup");
      LogicElementList.Add(ButtonGroup);
      AccountNamePanel.Children.Add(ButtonGroup);
      Button = new LogicButton(AccountNamePanel, "/AccountNamePanel/ButtonGroup/Button");
      LogicElementList.Add(Button);
      AccountNamePanel.Children.Add(Button);
      ProcessingGroup = new LogicGameObject(AccountNamePanel, "/AccountNamePanel/ProcessingGroup");
      LogicElementList.Add(ProcessingGroup);
      AccountNamePanel.Children.Add(ProcessingGroup);
      IntroTween = new LogicTweener(AccountNamePanel, "/AccountNamePanel/IntroTween");
      LogicElementList.Add(IntroTween);
      AccountNamePanel.Children.Add(IntroTween);
      OutroTween = new LogicTweener(AccountNamePanel, "/AccountNamePanel/OutroTween");
      LogicElementList.Add(OutroTween);
      AccountNamePanel.Children.Add(OutroTween);
      Input = new LogicInput(AccountNamePanel, "/AccountNamePanel/ContentGroup/InputGroup/Input");
      LogicElementList.Add(Input);
      AccountNamePanel.Children.Add(Input);
      FailedText = new LogicLabel(AccountNamePanel, "/AccountNamePanel/ContentGroup/FailedText");
      LogicElementList.Add(FailedText);
      AccountNamePanel.Children.Add(FailedText);
    }

    /// <summary>
    /// Clean up and all bindings, animations and children.
    /// </summary>
    public override void Dispose()
    {
      mAnimations.Dispose();
      mBindings.Dispose();
      base.Dispose();
    }

    private readonly BindingRepository mBindings = new BindingRepository();

    /// <summary>
    /// The callbacks and view model are stored before any binding is made because the handlers
    /// bound below read these fields when they fire.
    /// </summary>
    public void SetData(IDisplayNameChangeViewModel viewModel, Action closeAccountNameDialog, Action tutorialTriggerAction, IUIContext uiContext)
    {
      mUiContext = uiContext;
      mTutorialTriggerAction = tutorialTriggerAction;
      mCloseAccountNameDialog = closeAccountNameDialog;
      mViewModel = viewModel;
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

      // Re-evaluates IsNameValid whenever DisplayName changes and uses the result as the button's
      // enabled state, so the button follows the same check that OnOkClicked applies.
      mBindings
          .Bind(viewModel.DisplayName, Element.Enabled(Button), IsNameValid);

      // Copies the current name into the input once, so the field starts with the view model's
      // value without a link back from the view model.
      mBindings.BindOnce(viewModel.DisplayName.Value, RENSAREN.Client.UserInterface.Utilities.Input.Text(Input));

      // One delegate serves both the button click and the input's submit event, so both paths go
      // through the same validation and save.
      var onSubmit = new Action(OnOkClicked);

      mBindings.Click(Button, onSubmit);

      // Each text change overwrites DisplayName unchanged, which in turn refreshes the button's
      // enabled state through the binding above.
      mBindings.TextChanged(Input, SanitizeAndSetDisplayName);
      mBindings.TextSubmitted(Input, (_, args) => onSubmit());

      mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);

      // Called only after every binding and handler above has been registered.
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void SanitizeAndSetDisplayName(string newName)
    {
      mViewModel.DisplayName.Value = newName;
    }

    private void OnOkClicked()
    {
      // Needed because submitting from the input is not blocked when the button is disabled, so an
      // invalid name can still reach this method.
      if (!IsNameValid(mViewModel.DisplayName.Value))
        return;
          
      var promise = mViewModel.SaveDisplayName();

      promise.Then(p =>
      {
        // A false result from the save closes the dialog and then runs the follow-up action, in
        // that order; a true result keeps the dialog open and shows the translated rejection text
        // and title.
        if (!p.Value)
        {
          mCloseAccountNameDialog();
          mTutorialTriggerAction();
        }
        else
        {
          mUiContext.ErrorView.ShowErrorMessage(
              Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText("OkDialogue_RejectedUserName"),
              () => { },
              Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance
                  .TranslateText("OkDialogue_RejectedUserNameTitle"));
        }
      });

      // A failed promise shows an error with an empty acknowledge callback, leaving the dialog
      // open for another attempt.
      promise.OnError(p => mUiContext.ErrorView.ShowErrorMessage("OkDialogue_FailedUserNameVerification", () => { }));
    }

    private static bool IsNameValid(string newName)
    {
      return Is.StringNotEmptyWhitespace(newName);
    }

    protected override void InitializeLogicClass()
    {
      #region fields set in Unity
      // The processing group starts hidden, and this class never makes it visible again.
      ProcessingGroup.Visible = false;
      #endregion
    }
  }
}
