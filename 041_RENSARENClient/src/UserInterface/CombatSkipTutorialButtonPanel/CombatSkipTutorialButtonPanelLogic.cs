/*
 * Shows a skip-tutorial button during combat, but only while the mission view model is visible and
 * the mission is a tutorial mission. SetData stores the tutorial system, logic root and UI
 * context, registers the visibility binding and the click handler, then initializes the binding
 * repository, so clicks have no handler until it has run. A click opens an OK/Cancel confirmation
 * dialog. Confirming loads tutorial state and sends a skip message through mission messaging, and
 * Dispose releases the bindings before the base cleanup.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CombatSkipTutorialButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.OkCancelDialogScene;
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.CombatSkipTutorialButtonPanel
{
	public class CombatSkipTutorialButtonPanelLogic : AParsedUserInterfaceBase, ICombatSkipTutorialButtonPanel
	{
		private IReactiveTutorialSystem mTutorialSystem;
		private ILogicRoot mLogicRoot;
		private IUIContext mUIContext;

		private readonly BindingRepository mBindingRepository = new BindingRepository();

		public ILogicPanel CombatSkipTutorialButtonPanel { get; private set; }

		public ILogicButton Button { get; private set; }

		/// <summary>
		/// The logic elements are built here, so Panel and Button exist before SetData binds to
		/// them.
		/// </summary>
		public CombatSkipTutorialButtonPanelLogic(UnityEngine.AssetBundle source = null) : base("UserInterface/CombatUI/Panels/CombatSkipTutorialButtonPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			CombatSkipTutorialButtonPanel = new LogicPanel( null, "/CombatSkipTutorialButtonPanel/CombatSkipTutorialButtonPanel");
			Panel = CombatSkipTutorialButtonPanel;

			Button = new LogicButton( CombatSkipTutorialButtonPanel, "/CombatSkipTutorialButtonPanel/ButtonGroup/ScaleGroup/Button");
			LogicElementList.Add(Button);
			// The button goes into both the flat element list and the panel's children, while the
			// panel itself is reached only through Panel.
			CombatSkipTutorialButtonPanel.Children.Add(Button);
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(IReactiveTutorialSystem reactiveTutorialSystem, IMissionViewModel missionViewModel, ILogicRoot logicRoot, IUIContext uiContext)
		{
			mUIContext = uiContext;
			mLogicRoot = logicRoot;
			mTutorialSystem = reactiveTutorialSystem;

			// The panel is visible only when both values hold: for example, IsVisible true with
			// IsTutorialMission false hides it, and IsTutorialMission is read again each time
			// IsVisible changes.
			mBindingRepository.Bind(missionViewModel.IsVisible, Utilities.Element.Visible(Panel), visible => visible && missionViewModel.IsTutorialMission);

			mBindingRepository.Click(Button, ShowSkipConfirmation);

			mBindingRepository.Initialize();
		}

		private void ShowSkipConfirmation()
		{
			var dialogViewModel = new OkCancelDialogViewModel(
				Translate("SkipTutorialMissionDialogue_Title"),
				Translate("SkipTutorialMissionDialogue_Text"),
				Translate("SkipTutorialMissionDialogue_Yes"),
				Translate("SkipTutorialMissionDialogue_No"), OnSkipButtonClicked, () => { });
			var confirmationDialog = new OkCancelDialogSceneLogic(mLogicRoot);
			// The close callback disposes this dialog and clears the local reference, so each
			// click builds a new dialog that cleans itself up.
			confirmationDialog.SetData(dialogViewModel, () => { confirmationDialog.Dispose(); confirmationDialog = null; }, mUIContext);
			confirmationDialog.Show();
		}

		private void OnSkipButtonClicked()
		{
			// Load receives a fixed id before the skip message goes out.
			mTutorialSystem.Load(1639403);
			MissionInstance.Messaging.SendMessage<SkipTutorialMissionMessage>(new SkipTutorialMissionMessage());
		}

		private static string Translate(string term)
		{
			return Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(term);
		}

		public override void Dispose()
		{
			// The bindings are released before the base class tears down the UI elements they
			// refer to.
			mBindingRepository.Dispose();
			base.Dispose();
		}
	}
}
