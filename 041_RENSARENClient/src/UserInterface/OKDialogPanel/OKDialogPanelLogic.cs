/*
 * Wraps the OK dialog prefab: a panel with a button, an icon, text and title labels, and intro and
 * outro tweeners. SetData connects it to a view model. It binds the title in upper case and the
 * message to the labels, sends button clicks to both the dispose callback and the view model's OK
 * handler, and adds show and hide sounds to the tweeners. The bindings and animations are
 * initialized only after everything is registered. Dispose releases the animations if SetData
 * created them, then the bindings, then the base.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.OKDialogPanel;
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

namespace RENSAREN.Client.UserInterface.OKDialogPanel
{
	#region Logic Class 
	/// <summary>
	/// <para>Generated Logic Code for MetaUI\Panels\OKDialogPanel.prefab!OKDialogPanel (Prefab)</para>
	/// <para>All methods and properties of this class will be overriden by the logic generator.</para>
	/// </summary>
	public class OKDialogPanelLogic : AParsedUserInterfaceBase, IOKDialogPanel
	{
		/// <summary>
		/// Created with the instance and disposed in Dispose, so every binding that SetData adds is
		/// released with the panel.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Stays null until SetData runs, which is why Dispose checks it before disposing.
		/// </summary>
		private AnimationRepository mAnimations;
		public ILogicPanel OKDialogPanel { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicSprite Icon { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicLabel Title { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		#region Sub Panel Logic

		#endregion

		public OKDialogPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/OKDialogPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Icon sits under the button in the prefab path, but its logic parent is the panel, as
			// with every other element. Each element is added to both LogicElementList and the
			// panel's Children.
			LogicElementList = new List<ILogicElement>();
			OKDialogPanel = new LogicPanel(null, "/OKDialogPanel/OKDialogPanel");
            Panel = OKDialogPanel;
			Button = new LogicButton(OKDialogPanel, "/OKDialogPanel/ContentGroup/ButtonGroup/Button");
			LogicElementList.Add(Button);
			OKDialogPanel.Children.Add(Button);
			Icon = new LogicSprite(OKDialogPanel, "/OKDialogPanel/ContentGroup/ButtonGroup/Button/Icon");
			LogicElementList.Add(Icon);
			OKDialogPanel.Children.Add(Icon);
			Text = new LogicLabel(OKDialogPanel, "/OKDialogPanel/ContentGroup/Text");
			LogicElementList.Add(Text);
			OKDialogPanel.Children.Add(Text);
			Title = new LogicLabel(OKDialogPanel, "/OKDialogPanel/ContentGroup/Title");
			LogicElementList.Add(Title);
			OKDialogPanel.Children.Add(Title);
			IntroTween = new LogicTweener(OKDialogPanel, "/OKDialogPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			OKDialogPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(OKDialogPanel, "/OKDialogPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			OKDialogPanel.Children.Add(OutroTween);
		}

		/// <summary>
		/// Animations are released before bindings, and both are released before base.Dispose.
		/// </summary>
		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

		#region Specific Logic for Panel

		public void SetData(IOkDialogViewModel data, System.Action disposeCallback, IUIContext uiContext)
		{
			// The animation repository is driven by the context's update dispatcher, so uiContext
			// must be non-null here.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mBindings.Bind(data.Title, Element.Text(Title), StringExtensions.ToUpper);
			mBindings.Bind(data.Message, Element.Text(Text));
			// Both actions are bound to the same Button, so one click triggers the dispose
			// callback and the view model's OnOkClicked.
			mBindings.Click(Button, disposeCallback);
			mBindings.Click(Button, data.OnOkClicked);
			mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
			// Initialization runs only after all Bind, Click and animation registrations above are
			// in place.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		#endregion

		#region Auto generated logic code
		/// <summary>
		/// No generated wiring here; every event connection for this panel is made in SetData.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
		#endregion
	}
	#endregion
}
