/*
 * Shows a permanent help text in a combat UI label, but only while visibility is allowed and the
 * text is not null or empty. The constructor builds a root panel with one label. SetData binds
 * visibility and text and creates an animation repository on the UI context's update dispatcher.
 * Dispose tears down the animations, then the bindings, then the base.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.HelpMessagePanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.HelpMessagePanel
{
	public class HelpMessagePanelLogic : AParsedUserInterfaceBase, IHelpMessagePanel
	{
		#region Fields

		private AnimationRepository mAnimations;

		private ILogicPanel mHelpMessagePanel;

		private readonly BindingRepository mBindings = new BindingRepository();

		private ILogicLabel mMessage;

		#endregion

		#region Initialization

		/// <summary>
		/// The asset bundle is optional and is handed unchanged to the base, together with the
		/// panel's resource path.
		/// </summary>
		public HelpMessagePanelLogic(AssetBundle source = null)
			: base("UserInterface/CombatUI/Panels/HelpMessagePanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// The label goes both into LogicElementList and into the root panel's Children; the root
		/// itself is exposed through Panel.
		/// </summary>
		private void CreateLogicInstances()
		{
			this.LogicElementList = new List<ILogicElement>();
			//create logic instances
			this.HelpMessagePanel = new LogicPanel(null, "/HelpMessagePanel/HelpMessagePanel");
			this.Panel = this.HelpMessagePanel;
			this.Message = new LogicLabel(this.HelpMessagePanel, "/HelpMessagePanel/Message");
			this.LogicElementList.Add(this.Message);
			this.HelpMessagePanel.Children.Add(this.Message);
		}

		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region Properties

		public ILogicPanel HelpMessagePanel
		{
			get { return mHelpMessagePanel;}
			private set { mHelpMessagePanel = value; }
		}

		public ILogicLabel Message
		{
			get { return mMessage;}
			private set { mMessage = value; }
		}

		#endregion

		#region IDisposable implementation

		public override void Dispose()
		{
			// mAnimations is created only in SetData, so it may still be null here.
			if (this.mAnimations != null)
				this.mAnimations.Dispose();
			this.mBindings.Dispose();
			base.Dispose();
		}

		#endregion

		#region Encapsulated

		/// <summary>
		/// Should be called once; it creates the animation repository.
		/// </summary>
		public void SetData(IObservableValue<bool> isVisible, IHelpTextViewModel helpText, IUIContext uiContext)
		{
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// For example, with isVisible true and PermanentText null or empty, the panel is
			// hidden; with any non-empty text it is shown.
			mBindings.MultiBind(isVisible, helpText.PermanentText, Utilities.Panel.Visible(this), (visible, text) => visible && !string.IsNullOrEmpty(text));
			mBindings.Bind(helpText.PermanentText, Message.Text());
			// Bindings are initialized before the animations, matching the order in which they
			// were created above.
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		#endregion
	}
}
