/*
 * Shows one requirement of a main goal as a line of localized text with a finished or not-finished
 * icon. The constructor loads the layout and creates the text and two icon elements.
 * InitializeLogicClass hides both icons. SetData stores the UI context, binds the description and
 * the changing progress string into the text, and binds completion to IsComplete. IsComplete shows
 * the matching icon and picks a text colour from the context's config.
 */
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ContentMainGoalRequirementPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Utilities;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;

using System;

using UnityEngine;

using RENSARENColor = RENSAREN.Client.UserInterface.Utilities.ColorExtensions;

namespace RENSAREN.Client.UserInterface.ContentMainGoalRequirementPanel
{
	public class ContentMainGoalRequirementPanelLogic : AParsedUserInterfaceBase,
	                                                    IContentMainGoalRequirementPanel
	{
	    /// <summary>
	    /// Set in SetData and read only by IsComplete for the config colours. It must be assigned
	    /// before the completion binding can call IsComplete.
	    /// </summary>
	    private IUIContext mUiContext;

	    #region Constructor

		public ContentMainGoalRequirementPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ContentMainGoalRequirementPanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

        #region Logic Element Instances
        public ILogicPanel ContentMainGoalRequirementPanel { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicSprite IconFinished { get; private set; }
		public ILogicSprite IconNotFinished { get; private set; }
        #endregion

        #region Auto generated CreateLogicInstances

        /// <summary>
        /// Registers the text and both icons as children of the root panel, which is also stored in
        /// the base Panel property.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			ContentMainGoalRequirementPanel = new LogicPanel(null, "/ContentMainGoalRequirementPanel/ContentMainGoalRequirementPanel");
            Panel = ContentMainGoalRequirementPanel;

            Text = new LogicLabel(ContentMainGoalRequirementPanel, "/ContentMainGoalRequirementPanel/Text");
            LogicElementList.Add(Text);
            ContentMainGoalRequirementPanel.Children.Add(Text);

            IconFinished = new LogicSprite(ContentMainGoalRequirementPanel, "/ContentMainGoalRequirementPanel/IconFinished");
            LogicElementList.Add(IconFinished);
            ContentMainGoalRequirementPanel.Children.Add(IconFinished);

            IconNotFinished = new LogicSprite(ContentMainGoalRequirementPanel, "/ContentMainGoalRequirementPanel/IconNotFinished");
            LogicElementList.Add(IconNotFinished);
            ContentMainGoalRequirementPanel.Children.Add(IconNotFinished);

        }
        #endregion

        private readonly BindingRepository mBindings = new BindingRepository();

		#region IDisposable

		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		#endregion


		protected override void InitializeLogicClass()
		{
			// Both icons start hidden, and IsComplete later shows exactly one of them.
			IconFinished.Visible = false;
			IconNotFinished.Visible = false;
		}

	    public void SetData(IAchievementViewModel viewModel, IUIContext uiContext)
	    {
	        mUiContext = uiContext;
			// The description is translated once here and kept for the progress binding below.
			// That binding writes to the same label and combines the description with the
			// progress.
			mBindings.BindLocalizedTextOnce(viewModel.PresentationData.Description, Text.Text());
            string localizedDescription = LocalizationManager.Instance.TranslateText(viewModel.PresentationData.Description);


			// The progress is wrapped in parentheses only when it is non-empty. For example, "3/5"
			// becomes "(3/5)", while an empty string adds nothing after the description.
			mBindings.Bind(viewModel.ProgressString,
				Text.Text(),
				(string p) => LocalizationManager.Instance.TranslateText(
					"ContentMainGoalRequirementPanel_ProgressText",
					localizedDescription,
					String.IsNullOrEmpty(p) ? string.Empty : string.Format("({0})", p)));
			mBindings.Bind(viewModel.IsComplete, IsComplete);

			// Called after both bindings are registered, which is after mUiContext has been set.
			mBindings.Initialize();
		}

		private void IsComplete(bool isComplete)
		{
			IconFinished.Visible = isComplete;
			IconNotFinished.Visible = !isComplete;
			// Finished requirements use the sepia colour and unfinished ones the disabled text
			// colour, both taken from the context's config.
			Color color = isComplete
							? mUiContext.Config.SepiaColor.ToUnity()
							: mUiContext.Config.TextDisabledColor.ToUnity();
			Text.Color().Invoke(color);
		}
	}
}
