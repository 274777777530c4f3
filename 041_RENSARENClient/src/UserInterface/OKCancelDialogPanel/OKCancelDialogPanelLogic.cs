/*
 * Wraps the OK/Cancel dialog prefab. The constructor builds logic objects for the panel, both
 * buttons and their labels, the title, the message and the two tweens, each addressed by its path
 * in the prefab. SetData later binds these to a view model and attaches the show and hide
 * animations. Dispose releases the animations only if SetData created them, then the bindings,
 * then the base.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.OKCancelDialogPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.OKCancelDialogPanel
{
	#region Logic Class 
	/// <summary>
	/// <para>Logic Code for MetaUI\Panels\OKCancelDialogPanel.prefab!OKCancelDialogPanel (Prefab)</para>
	/// <para>The OK dialog with a second, cancelling button beside the OK button.</para>
	/// </summary>
	public class OKCancelDialogPanelLogic : AParsedUserInterfaceBase, IOKCancelDialogPanel
	{
		/// <summary>
		/// Holds the text bindings and the four button clicks made in SetData.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Created in SetData from the context's update dispatcher.
		/// </summary>
		private AnimationRepository mAnimations;
		public ILogicPanel OKCancelDialogPanel { get; private set; }
		public ILogicButton OkButton { get; private set; }
		public ILogicLabel OkButtonLabel { get; private set; }
		public ILogicButton CancelButton { get; private set; }
		public ILogicLabel CancelButtonLabel { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicLabel Title { get; private set; }
		/// <summary>
		/// The tweens serve only as the intro and outro of the show/hide animation bound in
		/// SetData.
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }

		public OKCancelDialogPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/OKCancelDialogPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// The list is rebuilt from empty. The root panel is created first with no parent, set
			// as Panel and left out of the list, and every other element is both listed and added
			// as a child of the root.
			LogicElementList = new List<ILogicElement>();
			OKCancelDialogPanel = new LogicPanel(null, "/OKCancelDialogPanel/OKCancelDialogPanel");
			Panel = OKCancelDialogPanel;
			// The paths mirror the prefab hierarchy, so renaming or moving an object in the prefab
			// means changing the matching string here.
			OkButton = new LogicButton(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/ButtonGroup/OkButton");
			LogicElementList.Add(OkButton);
			OKCancelDialogPanel.Children.Add(OkButton);
			OkButtonLabel = new LogicLabel(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/ButtonGroup/OkButton/Label");
			LogicElementList.Add(OkButtonLabel);
			OKCancelDialogPanel.Children.Add(OkButtonLabel);
			CancelButton = new LogicButton(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/ButtonGroup/CancelButton");
			LogicElementList.Add(CancelButton);
			OKCancelDialogPanel.Children.Add(CancelButton);
			CancelButtonLabel = new LogicLabel(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/ButtonGroup/CancelButton/Label");
			LogicElementList.Add(CancelButtonLabel);
			OKCancelDialogPanel.Children.Add(CancelButtonLabel);
			Text = new LogicLabel(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/Text");
			LogicElementList.Add(Text);
			OKCancelDialogPanel.Children.Add(Text);
			Title = new LogicLabel(OKCancelDialogPanel, "/OKCancelDialogPanel/ContentGroup/Title");
			LogicElementList.Add(Title);
			OKCancelDialogPanel.Children.Add(Title);
			IntroTween = new LogicTweener(OKCancelDialogPanel, "/OKCancelDialogPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			OKCancelDialogPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(OKCancelDialogPanel, "/OKCancelDialogPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			OKCancelDialogPanel.Children.Add(OutroTween);
		}

		/// <summary>
		/// mAnimations is null until SetData runs, so disposal must tolerate a panel that was never
		/// given data.
		/// </summary>
		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

		#region Specific Logic for Panel

		/// <summary>
		/// Call this once per panel. Either button closes the dialog through onCloseAction before
		/// the view model hears which one was pressed.
		/// </summary>
		public void SetData(IOkCancelDialogViewModel viewModel, System.Action onCloseAction, IUIContext uiContext)
		{
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			// As in the OK dialog, the title is shown upper-cased and the message as given.
			mBindings.Bind(viewModel.Title, Element.Text(Title), StringExtensions.ToUpper);
			mBindings.Bind(viewModel.Message, Element.Text(Text));
			mBindings.Bind(viewModel.OkButtonTitle, Element.Text(OkButtonLabel));
			mBindings.Bind(viewModel.CancelButtonTitle, Element.Text(CancelButtonLabel));
			mBindings.Click(OkButton, onCloseAction);
			mBindings.Click(OkButton, viewModel.OnOkClicked);
			mBindings.Click(CancelButton, onCloseAction);
			mBindings.Click(CancelButton, viewModel.OnCancelClicked);
			// Binds this panel's show and hide behaviour to the two tweens and the two sound
			// paths, with the show sound given first.
			mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
			// Bindings are initialized before animations, and both only after every binding above
			// has been registered.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		#endregion

		/// <summary>
		/// There is nothing more to set up, because construction already does its work in
		/// CreateLogicInstances.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
	#endregion
}
